/*
 * Holds the game's prices and ad settings in one singleton and forwards payment, login and ad
 * requests to native code through Plugin. Prices start from the constructor defaults. getPrice
 * replaces them with fields from a '|'-separated string that the native side returns, and
 * getAdRule and getAdPositionId do the same for ad timing and ad ids. Each of these leaves the
 * current values in place when the native string is empty. smsPay reads these prices only when its
 * caller passes no unit price, so getPrice must run first for native prices to take effect.
 */
using UnityEngine;
using System.Collections.Generic;

public class Platform : Singleton<Platform> {
	//支付相关

	public bool pay_debug;
	//TUTORIAL状态
	public bool tutorial;
	
	/// <summary>
	/// Set from the first field of the native login data: 0 turns it off, any other number turns it
	/// on.
	/// </summary>
	public bool show_price;
	/// <summary>
	/// Prices are whole units; smsPay multiplies them by 100 before sending, so 15 is sent as
	/// "1500".
	/// </summary>
	public int price_levelup_max = 15;
	public int price_guanyu = 15;
	public int price_zhangfei = 8;
	public int price_coin1 = 8;
	public int price_coin2 = 15;
	public int price_mandu1 = 5;
	public int price_mandu2 = 10;

	public int price_guanyu_discount = 8;
	public int price_zhangfei_discount = 8;
	public int price_equipments_discount = 8;
	/// <summary>
	/// One inner list per stage row. The constructor builds 12 rows of 8 values, while getPrice
	/// rebuilds it as 10 rows of 7.
	/// </summary>
	public List<List<int>> price_stage;
	public List<int> price_interval;

	//广告时间
	public static int points;
	/// <summary>
	/// Static ad settings shared by every caller; getAdRule overwrites them from native data.
	/// </summary>
	public static bool wholeTimeAd = true;
	public static float lobbyAdIntervalTime = -1;
	public static float levelAdIntervalTime = 10;
	public static int adPointCost = 50;

	//广告id
	public enum AdPositionType
	{
		lobbyInitAd = 0,
		lobbyStateTimeAd = 1,
		lobbyWholeTimeAd = 2,
		levelEndAd = 3,
		buyAd = 4,
	}
	/// <summary>
	/// Indexed by the integer value of AdPositionType, so position 3 (levelEndAd) maps to id 0 by
	/// default; getAdPositionId overwrites all five entries.
	/// </summary>
	public int[] adPositionId = {3,0,3,0,1};

	public static string userID = DRARITECGLOBAL_COMMON.DataKey.initUserID;

	public string version = "";

	/// <summary>
	/// Fills defaults so prices are usable before getPrice succeeds; getPrice clears pay_debug, and
	/// this sets it back to true.
	/// </summary>
	public Platform()
	{
		this.pay_debug = true;
		//init price stage
		this.price_stage = new List<List<int>>();

		List<int> fu11 = new List<int>() { 31500, 800, 800, 1000, 1000, 1000, 1500, 1500 };
		List<int> fu12 = new List<int>() { 0, 800, 1200, 1200, 1200, 1500, 1500, 1500 };
		List<int> fu13 = new List<int>() { 0, 1200, 1200, 1500, 1500, 1500, 1800, 1800 };
		List<int> fu14 = new List<int>() { 0, 1500, 1500, 1500, 1800, 1800, 1800, 2000 };
		List<int> fu2 = new List<int>() { 0, 2000, 2000, 2000, 2500, 2500, 2500, 3000 };
		List<int> fu3 = new List<int>() { 0, 3000, 3500, 4000, 4500, 5000, 5500, 6000 };
		List<int> fu4 = new List<int>() { 0, 8000, 10000, 12000, 12000, 14000, 14000, 14000 };
		List<int> fu5 = new List<int>() { 0, 15000, 15000, 15000, 16000, 16000, 16000, 17000 };
		List<int> fu6 = new List<int>() { 0, 15000, 15000, 15000, 16000, 16000, 16000, 17000 };
		List<int> fu7 = new List<int>() { 0, 15000, 15000, 15000, 16000, 16000, 16000, 17000 };
		List<int> fu8 = new List<int>() { 0, 15000, 15000, 15000, 16000, 16000, 16000, 17000 };
		List<int> fu9 = new List<int>() { 0, 15000, 15000, 15000, 16000, 16000, 16000, 17000 };

		price_stage.Add(fu11);
		price_stage.Add(fu12);
		price_stage.Add(fu13);
		price_stage.Add(fu14);
		price_stage.Add(fu2);
		price_stage.Add(fu3);
		price_stage.Add(fu4);
		price_stage.Add(fu5);
		price_stage.Add(fu6);
		price_stage.Add(fu7);
		price_stage.Add(fu8);
		price_stage.Add(fu9);

		price_interval = new List<int>() { 1, 2, 2, 4, 5, 6, 8, 10, 15 };
	}

	//初始化短信计费
	public void InitializeSms()
	{
		Plugin.CallFunctionNoReturn("InitializeSms");
	}

	public void SDKlogin ()
	{
		Plugin.CallFunctionNoReturn("SDKlogin", "");
	}

	/// <summary>
	/// Starts a native purchase. An empty unitPrice is filled from the price fields according to
	/// the current PluyginNotify pay type, and an empty quantity defaults to "1". The player's
	/// current character level is sent along as a fifth argument.
	/// </summary>
	public void smsPay(string goodsId, string goodsName, string unitPrice, string quantity)
	{
		Debug.LogError("smsPay");

		DataManager dataManager = Singleton<DataManager>.instance;

		// The level is read from a DataManager key built from the selected character's name, such
		// as "<name>_Level".
		string char_name = UtilManager.EnumToString(Singleton<PlayerAccountManager>.instance.selectChar);
		int level = dataManager.GetIntData(string.Format("{0}_Level",char_name));
		string levelStr = string.Format("{0}", level);

		// A pay type with no matching case leaves unitPrice empty and still reaches the native
		// smsPay call.
		if(unitPrice == "")
		{
			switch(PluyginNotify.instance.payType)
			{
				case PluyginNotify.PAY_TYPE.LEVEL_MAX:
					unitPrice = price_levelup_max * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_CHAR_GUANYU_BUY:
					unitPrice = price_guanyu * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_CHAR_GUANYU_SELECT:
					unitPrice = price_guanyu * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_CHAR_ZHANGFEI_BUY:
					unitPrice = price_zhangfei * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_CHAR_ZHANGFEI_SELECT:
					unitPrice = price_zhangfei * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_COINS_LEFT_1:
					unitPrice = price_coin1 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_COINS_LEFT_2:
					unitPrice = price_coin1 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_COINS_LEFT_3:
					unitPrice = price_coin1 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_1:
					unitPrice = price_coin2 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_2:
					unitPrice = price_coin2 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_COINS_RIGHT_3:
					unitPrice = price_coin2 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_1:
					unitPrice = price_mandu1 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_2:
					unitPrice = price_mandu1 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_MANDUS_LEFT_3:
					unitPrice = price_mandu1 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_1:
					unitPrice = price_mandu2 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_2:
					unitPrice = price_mandu2 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.BUY_MANDUS_RIGHT_3:
					unitPrice = price_mandu2 * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.GUANYU_DISCOUNT:
					unitPrice = price_guanyu_discount * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.ZHANGFEI_DISCOUNT:
					unitPrice = price_zhangfei_discount * 100 + "";
					break;
				case PluyginNotify.PAY_TYPE.EQUIPMENTS_DISCOUNT:
					unitPrice = price_equipments_discount * 100 + "";
					break;
				// The four exchange types spend ad points instead of money: they deduct
				// adPointCost through the native side, show the pay shade and return without
				// calling smsPay.
				case PluyginNotify.PAY_TYPE.EXCHANGE_MANDU1:
					Plugin.CallFunctionNoReturn("ChangeAdPoints", -adPointCost);
					PluyginNotify.instance.Control_PayShade(true);
					return;
				case PluyginNotify.PAY_TYPE.EXCHANGE_MONEY1:
					Plugin.CallFunctionNoReturn("ChangeAdPoints", -adPointCost);
					PluyginNotify.instance.Control_PayShade(true);
					return;
				case PluyginNotify.PAY_TYPE.EXCHANGE_MANDU2:
					Plugin.CallFunctionNoReturn("ChangeAdPoints", -adPointCost);
					PluyginNotify.instance.Control_PayShade(true);
					return;
				case PluyginNotify.PAY_TYPE.EXCHANGE_MONEY2:
					Plugin.CallFunctionNoReturn("ChangeAdPoints", -adPointCost);
					PluyginNotify.instance.Control_PayShade(true);
					return;
			}
		}

		if( quantity == "")
		{
			quantity = "1";
		}

		Plugin.CallFunctionNoReturn("smsPay", goodsId, goodsName, unitPrice, quantity, levelStr);//调用支付代码
		PluyginNotify.instance.Control_PayShade(true);
	}

	/// <summary>
	/// Loads prices from native login data. The fields are: 0 is the show-price flag, 1 to 10 are
	/// the single prices, 11 to 80 are 70 stage values, 81 to 89 are the 9 intervals, and 90 is the
	/// version.
	/// </summary>
	public void getPrice()
	{
		// Cleared before the empty check, so it stays false even when no data comes back.
		this.pay_debug = false;

		//含：短信计费开关、信息如下
		string price = Plugin.CallFunctionReturnString("GetLoginData");
		if( price == "" ) return;
		else
		{
			string[] priceArray = price.Split('|');
			if (int.Parse(priceArray[0]) == 0)
			{
				this.show_price = false;
			}
			else
			{
				this.show_price = true;
			}
			this.price_levelup_max = int.Parse( float.Parse(priceArray[1]) + "");
			this.price_guanyu = int.Parse( priceArray[2]);
			this.price_zhangfei = int.Parse(priceArray[3]);
			this.price_coin1 = int.Parse(priceArray[4]);
			this.price_coin2 = int.Parse(priceArray[5]);
			this.price_mandu1 = int.Parse(priceArray[6]);
			this.price_mandu2 = int.Parse(priceArray[7]);

			this.price_guanyu_discount = int.Parse(priceArray[8]);
			this.price_zhangfei_discount = int.Parse(priceArray[9]);
			this.price_equipments_discount = int.Parse(priceArray[10]);

			this.price_stage = new List<List<int>>();
			List<int> n = new List<int>();
			// Reads the 70 stage values into one flat list before splitting them into rows.
			for( int i = 11; i < 11+10*7; i ++)
			{
				n.Add(int.Parse(priceArray[i]));
			}
			// Cuts the flat list into 10 rows of 7; for example, row 2 takes n[14] through n[20].
			for( int i = 0; i < 10; i ++)
			{
				List<int> o = new List<int>();
				for( int j = 0; j < 7; j++)
				{
					o.Add(n[i*7+j]);
				}
				price_stage.Add(o);
			}

			this.price_interval = new List<int>();
			for( int i = 11+10*7; i < 11+10*7+9; i++)
			{
				this.price_interval.Add(int.Parse(priceArray[i]));
			}

			// 11 + 70 + 9 gives index 90, the field right after the intervals.
			this.version = priceArray[90];
		}
	}

	/// <summary>
	/// The ad rule fields are: 0 is the whole-time flag ("1" means on), 1 and 2 are the lobby and
	/// level ad intervals, and 3 is the ad point cost.
	/// </summary>
	public void getAdRule()
	{
		string ad_rule = Plugin.CallFunctionReturnString("GetAdRuleData");
		if( ad_rule == "" ) return;
		else
		{
			string[] adArray = ad_rule.Split('|');
			if (adArray[0] == "1")
			{
				wholeTimeAd = true;
			}
			else
			{
				wholeTimeAd = false;
			}
			// The values are parsed as ints and stored into float fields.
			lobbyAdIntervalTime = int.Parse(adArray[1]);
			levelAdIntervalTime = int.Parse(adArray[2]);
			adPointCost = int.Parse(adArray[3]);
		}
	}
	public void getAdPositionId()
	{
		string str = Plugin.CallFunctionReturnString("GetAdPositionData");
		if (str == "")
		{
			return;
		}
		else
		{
			string[] strArray = str.Split('|');
			// Copies exactly five fields, one for each AdPositionType value.
			for (int i = 0; i < 5; i++)
			{
				adPositionId[i] = System.Convert.ToInt32(strArray[i]);
			}
		}
	}
	/// <summary>
	/// Caches the balance in the static points field and returns it, using -1 when the native side
	/// returns an empty string.
	/// </summary>
	public int GetAdPoints()
	{
		string str = Plugin.CallFunctionReturnString("GetAdPoints");
		if (str == "")
		{
			points = -1;
			return points;
		}
		else
		{
			points = int.Parse(str);
			return points;
		}
	}
	public void ChangeAdPoints(int count)
	{
		Plugin.CallFunctionReturnString("ChangeAdPoints", count);
	}
	/// <summary>
	/// Casts the enum to an index into adPositionId and passes the stored id, not the enum value,
	/// to the native ad call.
	/// </summary>
	public void ShowAdvertise(AdPositionType adPositionType)
	{
		int a = (int)adPositionType;
		Plugin.CallFunctionNoReturn("ShowAdvertise", adPositionId[a]);
		Debug.LogError("调用广告接口;id:" + adPositionType.ToString() + "；广告类型：" + adPositionId[a]);
	}
}
