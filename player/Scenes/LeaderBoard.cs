/*
 * Builds the leaderboard scene in code and gives its two dialogs to the button handler that
 * Shared.Basics returns. A board object tagged SwipeDialog carries LeaderBoardScript. Every part
 * that script uses is made here and put in its fields: titles in two languages, ten rows, a page
 * indicator with a dot prefab, the player's own rank texts, and a hidden no-connection text and
 * shadow. A separate, inactive name dialog is stored on both the board script and the handler.
 */
using UnityEngine;

/// <summary>
/// The LeaderBoard scene (index 4), built in code: the list of top scores in pages of ten rows (cups on the first
/// three) that a swipe or a dot changes, the player's own rank, the no-connection label, and the name dialog that
/// posts the name and total score.
/// </summary>
public static class LeaderBoardScene
{
    const int Rows = 10;

    public static void Build()
    {
        ButtonsHandlerScript handler = Shared.Basics();
        Camera camera = Camera.main;

        GameObject board = Kit.Tagged("SwipeDialog", "LeaderBoard");
        LeaderBoardScript s = board.AddComponent<LeaderBoardScript>();
        s.TitleEn = Kit.Text("BoardTitleEn", board, 0, 5.2f, "Leaderboard");
        s.TitleRu = Kit.Text("BoardTitleRu", board, 0, 5.2f, "Рекорды");
        Kit.Button<CloseButtonScript>("Back", board, -2.5f, 5.9f, DialogType.LeaderBoard, ButtonName.Back, "Back", 1.4f, 0.7f);

        s.TouchArea = Kit.Sprite("TouchArea", board, 0, 0.5f, Shared.Width, 8f);
        s.FiledsBlock = Kit.Obj("Rows", board, 0, 0.5f);
        s.BlockPositions = new GameObject[Rows];
        for (int i = 0; i < Rows; i++)
        {
            // Rows sit 0.75 apart inside the Rows block, from 3.4 down to 3.4 - 9 * 0.75 = -3.35.
            // The block is at the touch area's height, so all ten rows lie within that area's
            // half-height of 4.
            GameObject row = Kit.Obj("Row" + (i + 1), s.FiledsBlock, 0, 3.4f - i * 0.75f);
            NameLine line = row.AddComponent<NameLine>();
            line.Name = Kit.Text("Name", row, -1.2f, 0);
            line.Score = Kit.Text("Score", row, 2.4f, 0);
            // Only ranks 1 to 3 get a Cup, so line.Cup stays unset on the other seven rows.
            if (i < 3)
            {
                line.Cup = Kit.Sprite("Cup", row, -2.9f, 0, 0.5f, 0.5f);
                line.Cup.AddComponent<TextMesh>().text = "cup " + (i + 1);
            }
            s.BlockPositions[i] = row;
        }

        s.PageIndicator = Kit.Obj("PageIndicator", board, 0, -4f);
        PageIndicatorScript pages = s.PageIndicator.AddComponent<PageIndicatorScript>();
        pages.Spacing = 0.6f;
        // The dot has a collider so each copy can be tapped; it is built without a parent and kept
        // only as a prefab.
        GameObject dot = Kit.Sprite("Dot", null, 0, 0, 0.4f, 0.4f, true);
        dot.AddComponent<DotScript>();
        pages.DotPrefab = Kit.Prefab(dot);

        s.YouScoreLabel = Kit.Text("YouScoreLabel", board, 0, -4.8f);
        s.YouScoreKey = "YouScore";
        s.Slot1Name = Kit.Text("YourName", board, -1.2f, -5.5f);
        s.Slot1Score = Kit.Text("YourScore", board, 2.4f, -5.5f);
        s.NoConnection = Kit.Text("NoConnection", board, 0, 0.5f, "", false);
        s.NoConnectionKey = "NoConnection";
        s.Shadow = Kit.Sprite("Shadow", board, 0, 0, Shared.Width, Shared.Height, false, false);

        // The dialog is a root object rather than a child of the board, and it starts inactive.
        GameObject submit = Kit.Sprite("NameDialog", null, 0, 1f, 6f, 5f, false, false);
        SubmitDialogScript dialog = submit.AddComponent<SubmitDialogScript>();
        dialog.TitleEn = Kit.Text("TitleEn", submit, 0, 1.6f, "Enter your name");
        dialog.TitleRu = Kit.Text("TitleRu", submit, 0, 1.6f, "Введите своё имя");
        // This is the same name field builder the main menu uses.
        dialog.Text = MainMenuScene.NameField(submit, camera);
        Kit.Button("Share", submit, 0, -1.2f, DialogType.LeaderBoard, ButtonName.Share, "Submit", 2.4f);
        s.SubmitInstance = submit;

        handler.LeaderBoardInstance = board;
        handler.SubmitInstance = submit;
    }
}
