/*
 * Drives the cloth shop scene and checks the hat category in three cases: wearing an owned item,
 * buying one with enough coins, and opening the coins dialog when coins fall short. Each test
 * seeds prefs before the scene loads and taps through the host. It then reads back PlayerPrefs
 * keys, the money stored through AntiCheat, the item labels and the material on the character's
 * hat. Choosing item 2 stores 1 under "Choosed_1", and "Cloth_Unlocked_1_1" is the key that marks
 * item 2 as owned.
 */
using UnityEngine;
using Xunit;

public class ClothShopTests : GameTest
{
    /// <summary>
    /// Each helper reads the live scene again, so it always sees the state after the latest tap or
    /// drag.
    /// </summary>
    static ClothItemButton Item(int n) => Find("ClothItem#" + n).GetComponent<ClothItemButton>();
    static string Label(int n) => Item(n).Label.GetComponent<TextMesh>().text;
    /// <summary>
    /// Compares Hat[1]'s material name with names such as HatBeanie, the hat the tests expect after
    /// a change.
    /// </summary>
    static string HatWorn() => Find("Character").GetComponent<CharacterScript>().Hat[1].renderer.material.name;

    [Fact]
    public void PuttingOnAnOwnedItemWearsItAndTheMenuShowsIt()
    {
        // Only item 2 is unlocked. Item 1 starts worn, item 2 offers "Put on", and item 3 is
        // locked behind a level with its buy button hidden.
        Start("ClothShop", () => PlayerPrefs.SetInt("Cloth_Unlocked_1_1", 1));
        Host.Tap("CategoryHat");
        Assert.Equal("Wearing", Label(1));
        Assert.Equal("Put on", Label(2));
        Assert.Equal("2 LVL", Item(3).LockLabel.GetComponent<TextMesh>().text);
        Assert.False(Item(3).BuyButton.activeSelf);

        // A drag across the item must not choose it. The choice stays 0, which is also GetInt's
        // result for an unset key.
        Host.Drag("ClothItem#2", 0, 1.5f);
        Assert.Equal(0, PlayerPrefs.GetInt("Choosed_1"));

        // A tap wears the item: the saved choice becomes 1, the two labels swap, the hat material
        // changes, the animation starts and two sounds are logged.
        Host.Tap("ClothItem#2");
        Assert.Equal(1, PlayerPrefs.GetInt("Choosed_1"));
        Assert.Equal("Put on", Label(1));
        Assert.Equal("Wearing", Label(2));
        Assert.Equal("HatBeanie", HatWorn());
        Assert.True(Find("Character").GetComponent<Animation>().IsPlaying("NewHat"));
        Assert.True(Logged("Sound: cloth_put_on") && Logged("Sound: new_hat"));

        // The choice survives the trip back to MainMenu because it is read from prefs there.
        Host.Tap("Back");
        Host.Key("Escape");
        Assert.Equal("MainMenu", Engine.LoadedLevelName);
        Assert.Equal("HatBeanie", HatWorn());
    }

    [Fact]
    public void BuyingWithEnoughCoinsUnlocksAndWearsTheItem()
    {
        // With 200 coins and an item priced "q120", buying it should leave 80.
        Start("ClothShop", () => AntiCheat.SetInt("FullMoney", 200));
        Host.Tap("CategoryHat");
        Assert.Equal("q120", Item(2).BuyButton.GetComponent<Button>().Label.GetComponent<TextMesh>().text);

        // One tap both buys the item and wears it.
        Host.Tap("ClothItem#2");
        Assert.Equal(80, AntiCheat.GetInt("FullMoney", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("Cloth_Unlocked_1_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Choosed_1"));
        Assert.Equal("Wearing", Label(2));
        Assert.False(Item(2).BuyButton.activeSelf);
        Assert.Equal("HatBeanie", HatWorn());
        Assert.True(Logged("Sound: axe_buy"));
    }

    [Fact]
    public void TooFewCoinsOpensTheCoinsDialogAndBuysNothing()
    {
        Start("ClothShop", () => AntiCheat.SetInt("FullMoney", 50));
        Host.Tap("CategoryHat");
        Host.Tap("ClothItem#2");
        // The coins dialog replaces the character view, and no coins, unlock or choice change.
        Assert.True(Shown("NeedMoneyTitle"));
        Assert.False(Shown("Character"));
        Assert.Equal(50, AntiCheat.GetInt("FullMoney", 0));
        Assert.False(PlayerPrefs.HasKey("Cloth_Unlocked_1_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Choosed_1"));

        // Closing the dialog brings the character back, still wearing HatCap on Hat[0].
        Host.Tap("NeedMoneyBack");
        Assert.True(Shown("Character"));
        Assert.Equal("HatCap", Find("Character").GetComponent<CharacterScript>().Hat[0].renderer.material.name);
    }
}
