/*
 * Tests DataManager and the account and equipment managers directly, with almost no UI: per-user
 * saves across sign-in, level lookup from experience, item-info caching and equality, gacha draws
 * and currency spending. SignIn sets the host's user ID, calls SDKlogin and runs the world briefly
 * so the login finishes before the assertions. The first test begins with World.Start and checks
 * the values before any sign-in.
 */
using Xunit;
using DRARITECGLOBAL_COMMON;

public class DataTests
{
	static void SignIn(string userId)
	{
		HostActivity.Current.UserId = userId;
		Singleton<Platform>.instance.SDKlogin();
		World.Run(0.1f);
	}

	[Fact]
	public void SignInKeepsEachUsersSavesApart()
	{
		World.Start();
		DataManager data = Singleton<DataManager>.instance;
		PlayerAccountManager account = Singleton<PlayerAccountManager>.instance;
		// Before any sign-in, the user ID is the initUserID default and the BGM volume is 0.8.
		Assert.Equal(DataKey.initUserID, Platform.userID);
		Assert.Equal(0.8f, data.GetFloatData(DataKey.BGM));
		data.SetIntData(DataKey.Money, 123);

		// The first sign-in keeps what was saved before it: money 123 and BGM 0.8.
		SignIn("first");
		Assert.Equal(1, data.GetIntData(DataKey.SDKifLogin));
		Assert.Equal(123, account.Money);
		Assert.Equal(0.8f, data.GetFloatData(DataKey.BGM));

		// A different user starts from zero values, BGM included. Signing back in restores each
		// user's own money, 123 or 7.
		SignIn("second");
		Assert.Equal("second", Platform.userID);
		Assert.Equal(0, account.Money);
		Assert.Equal(0f, data.GetFloatData(DataKey.BGM));
		data.SetIntData(DataKey.Money, 7);

		SignIn("first");
		Assert.Equal(123, account.Money);
		SignIn("second");
		Assert.Equal(7, account.Money);
	}

	[Fact]
	public void GetLevelLeavesTheExpOverTheLevelReached()
	{
		World.Reset();
		DataManager data = Singleton<DataManager>.instance;

		// exp is passed by ref. GetLevel takes off what each reached level costs and leaves the
		// remainder, so 99 stays 99 at level 1.
		int exp = 99;
		Assert.Equal(1, data.GetLevel(ref exp).Value.Level);
		Assert.Equal(99, exp);

		// Level 1 takes 100, level 2 takes 150.
		exp = 100 + 150 + 20;
		UserLevelInfo level = data.GetLevel(ref exp).Value;
		Assert.Equal(3, level.Level);
		Assert.Equal(20, exp);

		// A very large total stops at level 30.
		exp = 1000000;
		Assert.Equal(30, data.GetLevel(ref exp).Value.Level);
	}

	[Fact]
	public void EquippedItemIsTheInfoOfItsIdAndLevel()
	{
		World.Reset();
		DataManager data = Singleton<DataManager>.instance;
		EquipItemManager equip = Singleton<EquipItemManager>.instance;

		// The same ID and level give the same cached object, and the weapon slot starts equal to
		// level-1 item 4010001.
		EquipItemInfo spear = data.GetEquipItemInfo(4010001, 1);
		Assert.Same(spear, data.GetEquipItemInfo(4010001, 1));
		Assert.True(equip[(int)equipitemType.Weapon].Equals(spear));

		EquipItemInfo top = data.GetEquipItemInfo(4010008, 10);
		// The level key is formatted with the item's name. The slot's item matches only on both ID
		// and level, so the level-1 info of 4010008 does not match.
		data.SaveData(string.Format(DataKey.Level, top.name), 10);
		equip.EquipItem(equipitemType.Weapon, top);
		Assert.True(equip[(int)equipitemType.Weapon].Equals(top));
		Assert.False(equip[(int)equipitemType.Weapon].Equals(data.GetEquipItemInfo(4010008, 1)));
		Assert.False(equip[(int)equipitemType.Weapon].Equals(spear));
	}

	[Fact]
	public void DrawAddsItsItemAndLevelsItUpToItsMax()
	{
		World.Reset();
		DataManager data = Singleton<DataManager>.instance;

		// A draw adds its item at level 1, and the item is one of four IDs.
		EquipItemInfo drawn = data.EquipGachaResult(14000003);
		string levelKey = string.Format(DataKey.Level, drawn.name);
		Assert.Equal(1, data.GetIntData(levelKey));
		Assert.Equal(1, EquipItemManager.GetEquipLevel(drawn));
		Assert.Contains(drawn.ID, new[] { 5000003, 5000007, 6000005, 6000007 });

		// Adding the drawn ID again raises its level key to 2 and returns the cached level-2 info.
		EquipItemInfo again = data.GetAddEquipItem(drawn.ID);
		Assert.Equal(2, data.GetIntData(levelKey));
		Assert.Same(data.GetEquipItemInfo(drawn.ID, 2), again);

		// At level 10, adding again keeps both the level and the key at 10.
		data.SaveData(levelKey, 10);
		Assert.Equal(10, EquipItemManager.GetEquipLevel(data.GetAddEquipItem(drawn.ID)));
		Assert.Equal(10, data.GetIntData(levelKey));
	}

	[Fact]
	public void SpendingManduOrGemsNeedsEnough()
	{
		World.Reset();
		DataManager data = Singleton<DataManager>.instance;
		PlayerAccountManager account = Singleton<PlayerAccountManager>.instance;

		// isEnoughMandu checks and spends together: asking for 5 with 5 held returns true and
		// leaves 0. Asking for more than is held returns false and spends nothing.
		data.SetIntData(DataKey.Mandu, 5);
		Assert.True(account.isEnoughMandu(5));
		Assert.Equal(0, account.Mandu);
		Assert.False(account.isEnoughMandu(1));
		Assert.Equal(0, account.Mandu);

		// isEnoughJewel works the same way: 31 of 30 fails and keeps 30, while 30 succeeds and
		// leaves 0.
		data.SetIntData(DataKey.Jewel, 30);
		Assert.False(account.isEnoughJewel(31));
		Assert.Equal(30, account.Jewel);
		Assert.True(account.isEnoughJewel(30));
		Assert.Equal(0, account.Jewel);
	}
}
