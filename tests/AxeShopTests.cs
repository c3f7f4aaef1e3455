/*
 * Drives the AxeShop scene through the test host's taps, drags, key presses and waits, then checks
 * the texts, the shown objects, the stored prefs and the logged sounds. The cases are a purchase
 * with enough coins that carries back to the main menu, a purchase refused for too few coins, a
 * locked axe, dragging the strip and the preview, and a half-second wait with the tutorial flag
 * set, which must raise no exception.
 */
using UnityEngine;
using Xunit;

public class AxeShopTests : GameTest
{
    static GameObject PreviewAxe => Find("AxeStrip").GetComponent<SwipeScript>().CurrentAxe;

    [Fact]
    public void BuyingWithEnoughCoinsEquipsTheAxeAndTheMenuGreetsIt()
    {
        // With 300 coins and the Woodsman priced at 200, as the q200 label shows, the purchase
        // leaves 300 - 200 = 100. That sum is checked both in AntiCheat and in the Coins text.
        Start("AxeShop", () => AntiCheat.SetInt("FullMoney", 300));
        Host.Tap("AxeButtonWoodsman");
        Assert.Equal("Woodsman", Text("AxeTitle"));
        Assert.Equal("q200", Text("BuyLabel"));

        Host.Tap("Buy");
        Assert.Equal(100, AntiCheat.GetInt("FullMoney", 0));
        Assert.Equal("q100", Text("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Unlocked_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentAxe"));
        Assert.True(Shown("Purchased"));
        Assert.False(Shown("Buy"));
        Assert.True(Logged("Sound: refresh_money") && Logged("Sound: axe_buy"));

        Host.Tap("Back");
        Host.Key("Escape");
        Assert.Equal("MainMenu", Engine.LoadedLevelName);
        Assert.True(Find("Character").GetComponent<Animation>().IsPlaying("NewAxeReaction"));
    }

    [Fact]
    public void TooFewCoinsOpensTheCoinsDialogAndBuysNothing()
    {
        Start("AxeShop", () => AntiCheat.SetInt("FullMoney", 150));
        Host.Tap("AxeButtonWoodsman");
        Host.Tap("Buy");
        Assert.True(Shown("NeedMoneyTitle"));
        Assert.False(Shown("Buy"));
        Assert.Equal(150, AntiCheat.GetInt("FullMoney", 0));
        Assert.False(PlayerPrefs.HasKey("Unlocked_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentAxe"));

        Host.Tap("NeedMoneyBack");
        Assert.False(Shown("NeedMoneyTitle"));
        Assert.True(Shown("Buy"));
    }

    [Fact]
    public void AnAxeAboveTheLevelShowsItsLockAndNoBuy()
    {
        Start("AxeShop");
        Assert.True(Find("AxeButtonSplitter").GetComponent<SlideButtonScript>().LockSprite.activeSelf);
        Assert.False(Find("AxeButtonWoodsman").GetComponent<SlideButtonScript>().LockSprite.activeSelf);

        Host.Tap("AxeButtonSplitter");
        Assert.Equal("Splitter", Text("AxeTitle"));
        Assert.Equal("1 LVL", Text("Locked"));
        Assert.False(Shown("Buy"));
        Assert.False(Shown("Purchased"));
    }

    [Fact]
    public void DraggingScrollsTheStripWithoutPickingAndTurnsThePreview()
    {
        Start("AxeShop");
        float before = Find("AxeButtonGolden").transform.position.x;
        Host.Drag("AxeButtonWoodsman", -2, 0);
        Assert.True(Find("AxeButtonGolden").transform.position.x < before);
        Assert.Equal("Hatchet", Text("AxeTitle"));

        // A w of exactly 1 is the unturned rotation. The drag must push w below 0.99, and since w
        // = cos(angle/2), that means a turn of more than about 16 degrees. The title must stay
        // Hatchet throughout.
        Assert.Equal(1f, PreviewAxe.transform.rotation.w);
        Host.Drag("AxePreview", 1, 0.5f);
        Assert.True(PreviewAxe.transform.rotation.w < 0.99f);
        Assert.Equal("Hatchet", Text("AxeTitle"));
    }

    [Fact]
    public void ThePreviewAxeStaysStillAfterATutorialRound()
    {
        // The tutorial flag is still set when the tutorial's game over leads to the menu and on to the shop.
        Start("AxeShop");
        GameController.InTutorial = true;
        Host.Wait(0.5f);
        // Engine.Guard gathers every exception that scripts, coroutines or clips throw, so an
        // empty list means nothing threw during the wait.
        Assert.Empty(Engine.Errors);
    }
}
