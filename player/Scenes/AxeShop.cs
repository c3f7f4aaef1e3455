using UnityEngine;

/// <summary>The AxeShop scene, built in code.</summary>
public static class AxeShopScene
{
    public static void Build()
    {
        ButtonsHandlerScript handler = Shared.Basics();
    }
}
