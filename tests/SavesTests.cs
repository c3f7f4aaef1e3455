/*
 * Checks AntiCheat storage: the Test scene logs "OK" and no "Error", stored values do not appear
 * as plain text, and an unset key returns the caller's default.
 */
using UnityEngine;
using Xunit;

public class SavesTests : GameTest
{
    [Fact]
    public void TestSceneRoundTripsItsSymbolsThroughAntiCheat()
    {
        Start("Test");
        Assert.Contains("OK", Log);
        Assert.DoesNotContain("Error", string.Join("\n", Log));
    }

    [Fact]
    public void ProtectedValuesAreNotPlainAndUnsetKeysGiveTheDefault()
    {
        Assert.Equal(7, AntiCheat.GetInt("FullMoney", 7));
        AntiCheat.SetInt("FullMoney", 1234);
        // The raw pref string must not contain "1234", yet reading it back through AntiCheat gives
        // 1234.
        Assert.DoesNotContain("1234", PlayerPrefs.GetString("FullMoney"));
        Assert.Equal(1234, AntiCheat.GetInt("FullMoney", 0));
    }
}
