/*
 * Drives the lobby shop, the SMS pay call and the host's answers through the shared HostActivity
 * stub, then checks balances, saves and the call log. LastPay reads the newest "smsPay|" line the
 * stub recorded, so each check sees only the call just made. Tests flip stub switches such as
 * PayAnswersPaid and AdPoints partway through, and every check after a switch depends on that
 * order.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using DRARITECGLOBAL_COMMON;

public class PaymentTests
{
	const string Screen = "UIRoot/UICamera/";
	const string Shop = "UIRoot/UICamera/UILobbyPanel/mLobbyInfo/";

	static PlayerAccountManager Account
	{
		get { return Singleton<PlayerAccountManager>.instance; }
	}

	/// <summary>
	/// Enumerable.Last with a predicate throws when no pay line has been logged since the stub was
	/// reset, so a missing call fails the test instead of matching stale text.
	/// </summary>
	static string LastPay()
	{
		return HostActivity.Current.Log.Last(line => line.StartsWith("smsPay|"));
	}

	[Fact]
	public void LobbyShopPaysByMessageAndAdPoints()
	{
		LobbyTests.StartInLobby();
		LobbyTests.CloseOffer();
		int money = Account.Money;

		World.Tap(Shop + "Money");
		World.Tap(Screen + "UIPopUpPanel_Exchange/Get_Button");
		// Tapping Get on the exchange popup asks the host for an ad at position 1.
		Assert.Contains("ShowAdvertise|1", HostActivity.Current.Log);
		World.Tap(Screen + "UIPopUpPanel_BuyCoins/Right_Button");
		World.Run(1);
		// The pay line carries id, name, price, quantity and level. The host has not answered the
		// pay as paid, so the balance must stay where it was.
		Assert.Equal("smsPay|购买金币|购买金币|1500|1|1", LastPay());
		Assert.Equal(money, Account.Money);

		// From here the stub answers each pay as paid, so the left button grants Common.MONEY_LEFT
		// and the pay shade is removed.
		HostActivity.Current.PayAnswersPaid = true;
		World.Tap(Shop + "Money");
		World.Tap(Screen + "UIPopUpPanel_Exchange/Close_Button");
		World.Tap(Screen + "UIPopUpPanel_BuyCoins/Left_Button");
		World.Run(1);
		Assert.Equal(money + Common.MONEY_LEFT, Account.Money);
		Assert.Null(World.Find(Screen + "UIPanel_PayShade"));

		// Ten points above the cost lets the exchange go through. The expected 10 afterwards shows
		// that exactly adPointCost was taken, for 50 mandu.
		HostActivity.Current.AdPoints = Platform.adPointCost + 10;
		int mandu = Account.Mandu;
		World.Tap(Shop + "Mandu");
		World.Tap(Screen + "UIPopUpPanel_Exchange/Exchange_Button");
		World.Run(1);
		Assert.Equal(10, HostActivity.Current.AdPoints);
		Assert.Equal(mandu + 50, Account.Mandu);
	}

	[Fact]
	public void SmsPayPricesEachPayTypeAndSendsQuantityAndLevel()
	{
		World.Start();
		// The level saved for joun becomes the last field of every pay line, 7 here.
		Singleton<DataManager>.instance.SaveData(string.Format(DataKey.Level, "joun"), 7);
		Platform platform = Singleton<Platform>.instance;
		(PluyginNotify.PAY_TYPE type, string price)[] cases =
		{
			(PluyginNotify.PAY_TYPE.LEVEL_MAX, "1500"),
			(PluyginNotify.PAY_TYPE.BUY_CHAR_ZHANGFEI_SELECT, "800"),
			(PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_2, "1000"),
			(PluyginNotify.PAY_TYPE.EQUIPMENTS_DISCOUNT, "800"),
			(PluyginNotify.PAY_TYPE.UNLOCK_STAGE, ""),
		};
		foreach (var item in cases)
		{
			PluyginNotify.instance.payType = item.type;
			// An empty price lets the pay type choose the price. UNLOCK_STAGE chooses none, so its
			// line keeps an empty price field.
			platform.smsPay("id", "goods", "", "");
			Assert.Equal("smsPay|id|goods|" + item.price + "|1|7", LastPay());
		}
		// A given price and quantity pass through unchanged.
		platform.smsPay("id", "goods", "300", "2");
		Assert.Equal("smsPay|id|goods|300|2|7", LastPay());
	}

	[Fact]
	public void HostDataIsParsedAndAdPointsReadAsMinusOneWithoutAnswer()
	{
		World.Reset();
		Platform platform = Singleton<Platform>.instance;
		platform.getPrice();
		Assert.Equal(15, platform.price_guanyu);

		// Each field holds its own index, so every parsed value shows where it was read. Field 0
		// set to "0" turns show_price off, and fields 1 to 7 give the seven single prices. The
		// expected values put stage prices in groups of seven from field 11, so price_stage[2]
		// starts at 11 + 2 × 7 = 25. Field 81 holds the first interval, and field 90 holds the
		// version.
		string[] fields = Enumerable.Range(0, 91).Select(i => i.ToString()).ToArray();
		fields[0] = "0";
		fields[90] = "v2";
		HostActivity.Current.LoginData = string.Join("|", fields);
		// The rule's first field 0 leaves wholeTimeAd off, 3 is the lobby ad interval, and the
		// fourth field 20 is the ad point cost. The buyAd position resolves to the fifth position
		// entry, 9.
		HostActivity.Current.AdRuleData = "0|3|4|20";
		HostActivity.Current.AdPositionData = "5|6|7|8|9";
		platform.getPrice();
		platform.getAdRule();
		platform.getAdPositionId();
		Assert.False(platform.show_price);
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, new[] { platform.price_levelup_max, platform.price_guanyu, platform.price_zhangfei, platform.price_coin1, platform.price_coin2, platform.price_mandu1, platform.price_mandu2 });
		Assert.Equal(10, platform.price_stage.Count);
		Assert.Equal(new[] { 25, 26, 27, 28, 29, 30, 31 }, platform.price_stage[2]);
		Assert.Equal(81, platform.price_interval[0]);
		Assert.Equal("v2", platform.version);
		Assert.False(Platform.wholeTimeAd);
		Assert.Equal(3, Platform.lobbyAdIntervalTime);
		Assert.Equal(20, Platform.adPointCost);
		platform.ShowAdvertise(Platform.AdPositionType.buyAd);
		Assert.Contains("ShowAdvertise|9", HostActivity.Current.Log);

		HostActivity.Current.AdPoints = 12;
		Assert.Equal(12, platform.GetAdPoints());
		// When the stub gives no answer for ad points, GetAdPoints reports -1 instead of a count.
		HostActivity.Current.AnswersAdPoints = false;
		Assert.Equal(-1, platform.GetAdPoints());
	}

	[Fact]
	public void PayResultReachesTheTargetOrTheSavesAndTimesOutAfterAMinute()
	{
		World.Reset();
		DataManager data = Singleton<DataManager>.instance;
		PluyginNotify notify = PluyginNotify.instance;
		int coins = data.GetIntData(DataKey.Money);
		int mandu = data.GetIntData(DataKey.Mandu);

		// Pointing target at the notifier itself makes the pay result land in the saves rather
		// than in a panel. After delivery the target is cleared, as checked after both pays.
		notify.target = notify;
		notify.payType = PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_3;
		// The message is addressed by object name, as the host sends it, and the short run lets it
		// be delivered.
		UnityPlayer.UnitySendMessage("PluyginNotify", "PaySucceed", "Succeed|1500");
		World.Run(0.1f);
		notify.target = notify;
		notify.payType = PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_3;
		UnityPlayer.UnitySendMessage("PluyginNotify", "PaySucceed", "Succeed|500");
		World.Run(0.1f);
		Assert.Equal(coins + Common.MONEY_RIGHT, data.GetIntData(DataKey.Money));
		Assert.Equal(mandu + 50, data.GetIntData(DataKey.Mandu));
		Assert.Null(notify.target);

		GameObject level = new GameObject("LevelUp");
		notify.target = level.AddComponent<UICharacterLevelUpPanel>();
		notify.payType = PluyginNotify.PAY_TYPE.BUY_CHARLEVEL;
		// With the shade open, its countdown label reads 30 after 30 seconds. Another 31 seconds
		// pass the minute, which closes the shade, drops the target and sets ifPayok to "fail".
		notify.Control_PayShade(true);
		World.Run(30);
		Assert.Equal("30", World.Find(Screen + "UIPanel_PayShade/Label").GetComponent<UILabel>().text);
		World.Run(31);
		Assert.Null(World.Find(Screen + "UIPanel_PayShade"));
		Assert.Null(notify.target);
		Assert.Equal("fail", notify.ifPayok);
	}
}
