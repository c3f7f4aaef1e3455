using UnityEngine;

/// <summary>The Test scene: TestScript alone, the round trip of AntiCheat.</summary>
public static class TestScene
{
    public static void Build()
    {
        Kit.Obj("Test").AddComponent<TestScript>();
    }
}
