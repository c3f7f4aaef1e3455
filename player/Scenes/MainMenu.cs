using UnityEngine;

/// <summary>The MainMenu scene, built in code.</summary>
public static class MainMenuScene
{
    public static void Build()
    {
        ButtonsHandlerScript handler = Shared.Basics();
    }
}
