/*
 * Checks how Plugin passes arguments to the host stub as text and hands back its answer.
 */
using System;
using Xunit;

public class PluginTests
{
	[Fact]
	public void ReturnStringSendsTheArgumentsAsTextAndReturnsTheAnswer()
	{
		World.Reset();
		HostActivity.Current.AdPoints = 70;

		Assert.Equal("50", Plugin.CallFunctionReturnString("ChangeAdPoints", -20));
		Plugin.CallFunctionReturnString("smsPay", "7", "Coins", 800, true, false);

		// Booleans reach the host in lower case.
		Assert.Equal("smsPay|7|Coins|800|true|false", HostActivity.Current.Log[0]);
	}

	[Fact]
	public void NullArgumentIsRefused()
	{
		World.Reset();

		// The null argument throws before anything reaches the host, so the log stays empty.
		Assert.Throws<NullReferenceException>(() => Plugin.CallFunctionReturnString("ShowAdvertise", "1", null));
		Assert.Empty(HostActivity.Current.Log);
	}
}
