using UnityEngine;

/// <summary>The LeaderBoard scene, built in code.</summary>
public static class LeaderBoardScene
{
    public static void Build()
    {
        ButtonsHandlerScript handler = Shared.Basics();
    }
}
