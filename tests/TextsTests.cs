// Texts (StringsController, the EN and JP lookups) and tips of each type after a launch.
using UnityEngine;
using Xunit;

public class TextsTests
{
	[Fact]
	public void EnglishTextsAndTips()
	{
		// A key with no text, such as 987654, gives an empty string in both the general and the
		// English lookup.
		LaunchTests.Launch(false, SystemLanguage.English, LaunchTests.NewDataFolder());
		Assert.Equal("Stamina {0}", StringsController.GetString(1078));
		Assert.Equal(string.Empty, StringsController.GetString(987654));
		Assert.Equal("Stamina {0}", ENStringsController.GetStringEN(1078));
		Assert.Equal(string.Empty, ENStringsController.GetStringEN(987654));
		// Tips of types 0 to 2 each report their own type, and type 3 still returns a tip.
		for (int type = 0; type < 3; type++)
			Assert.Equal(type, TipsControllerEN.getInstance().getTips(type).type);
		Assert.NotNull(TipsControllerEN.getInstance().getTips(3));
	}

	[Fact]
	public void JapaneseTextsAndTips()
	{
		// The Japanese launch passes true as the first argument. The general lookup then returns
		// the same text as the Japanese one.
		LaunchTests.Launch(true, SystemLanguage.Japanese, LaunchTests.NewDataFolder());
		Assert.Equal("スタミナ {0}", StringsController.GetString(1078));
		Assert.Equal("スタミナ {0}", JPStringsController.GetStringJP(1078));
		Assert.Equal(string.Empty, JPStringsController.GetStringJP(987654));
		for (int type = 0; type < 3; type++)
			Assert.Equal(type, TipsControllerJP.getInstance().getTips(type).type);
		Assert.NotNull(TipsControllerJP.getInstance().getTips(3));
	}
}
