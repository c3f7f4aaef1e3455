using UnityEngine;

/// <summary>
/// The MainMenu scene (index 0), built in code: the start screen with credits, the menu panels with the up panel,
/// the character, the name dialog, the level-up, coins and credits dialogs and the MobileCore interstitial's
/// listener; the camera fits its view to the background's width.
/// </summary>
public static class MainMenuScene
{
    public static void Build()
    {
        ButtonsHandlerScript handler = Shared.Basics();
        Camera camera = Camera.main;
        CameraScale fit = camera.gameObject.AddComponent<CameraScale>();
        // The art is 6.4 units wide: the view is narrowed to it, centred on the screen.
        fit.RefSprite = Kit.Sprite("Background", null, 0, 0, 6.4f, Shared.Height);

        // Made first: Escape closes the dialog before it reaches the Back of the start screen or the menu.
        GameObject levelUp = Kit.Sprite("LevelUp", null, 0, 1f, 6f, 6.4f, false, false);
        Kit.Label("LevelUpTitle", levelUp, 0, 3.4f, "LevelUpTitle");
        GameObject levelLabel = Kit.Text("LevelUpLevel", levelUp, 0, 2.8f);
        GameObject items = Kit.Obj("UnlockedItems", levelUp, 0, 2.2f);
        Kit.Button<CloseButtonScript>("LevelUpClose", levelUp, 0, -3.1f, DialogType.LevelUp, ButtonName.Back, "Ok", 2f);

        GameObject start = Kit.Obj("StartScreen");
        Kit.Label("GameTitle", start, 0, 4f, "GameTitle");
        Kit.Button("TapToStart", start, 0, -3.4f, DialogType.Menu, ButtonName.TapToStart, "TapToStart", 5f, 1.2f);
        Kit.Button("Credits", start, 0, -4.8f, DialogType.Menu, ButtonName.Credits, "Credits", 2.4f);
        Kit.Button<CloseButtonScript>("StartBack", start, -2.4f, 5.8f, DialogType.StartPage, ButtonName.Back, "Back", 1.4f, 0.7f);

        GameObject panels = Kit.Obj("MenuPanels", null, 0, 0, false);
        Kit.Button("Play", panels, 0, -3.4f, DialogType.Menu, ButtonName.Play, "Play", 3f, 1f);
        Kit.Button("AxeShop", panels, -1.6f, -4.7f, DialogType.Menu, ButtonName.AxeShop, "AxeShop", 2.6f, 0.9f);
        Kit.Button("ClothShop", panels, 1.6f, -4.7f, DialogType.Menu, ButtonName.ClothShop, "ClothShop", 2.6f, 0.9f);
        Kit.Button("Leaderboard", panels, 0, -5.8f, DialogType.Menu, ButtonName.Share, "Leaderboard", 2.6f, 0.8f);
        Kit.Button<CloseButtonScript>("Back", panels, -2.4f, 4.3f, DialogType.Menu, ButtonName.Back, "Back", 1.4f, 0.7f);
        Shared.UpPanel(panels);

        GameObject submit = Kit.Sprite("NameDialog", null, 0, 1f, 6f, 5f, false, false);
        SubmitDialogScript dialog = submit.AddComponent<SubmitDialogScript>();
        dialog.TitleEn = Kit.Text("TitleEn", submit, 0, 1.6f, "Enter your name");
        dialog.TitleRu = Kit.Text("TitleRu", submit, 0, 1.6f, "Введите своё имя");
        dialog.Text = NameField(submit, camera);
        Kit.Button("EnterName", submit, 0, -1.2f, DialogType.Menu, ButtonName.EnterName, "EnterName", 2.4f);

        GameObject character = Shared.Character(camera, 0, 0.6f);
        GameObject needMoney = Shared.NeedMoney();

        GameObject credits = Kit.Sprite("CreditsDialog", null, 0, 0, 6f, 10f, false, false);
        Kit.Label("CreditsText", credits, 0, 1f, "CreditsText");
        Kit.Button<CloseButtonScript>("CreditsBack", credits, -2.4f, 4.3f, DialogType.Credits, ButtonName.Back, "Back", 1.4f, 0.7f);

        GameObject mobileCore = Kit.Obj("MobileCore", null, 0, 0, false);
        mobileCore.AddComponent<MobileCoreScript>();

        Shared.AxeProvider();
        Shared.ClothProvider();

        handler.StartScreen = start;
        handler.MenuPanels = panels;
        handler.SubmitInstance = submit;
        handler.LevelUpInstance = levelUp;
        handler.Character = character;
        handler.NeedMoneyInstance = needMoney;
        handler.CreditsInstance = credits;
        handler.MobileCore = mobileCore;

        Shared.Levels(levelLabel, items);
    }

    /// <summary>The name field: a sprite the typed text is drawn over (TextField), empty until typed into.</summary>
    public static GameObject NameField(GameObject parent, Camera camera)
    {
        GameObject g = Kit.Sprite("NameField", parent, 0, 0.2f, 5f, 0.9f);
        TextField field = g.AddComponent<TextField>();
        field.stringToEdit = "";
        field.CurrentCamera = camera;
        return g;
    }
}
