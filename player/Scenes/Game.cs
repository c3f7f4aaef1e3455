using UnityEngine;

/// <summary>The Game scene, built in code.</summary>
public static class GameScene
{
    /// <summary>Set by the host when the player starts in this scene: then it holds the slide tutorial.</summary>
    public static bool SlideTutorial;

    public static void Build()
    {
        ButtonsHandlerScript handler = Shared.Basics();
    }
}
