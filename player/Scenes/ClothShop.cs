using UnityEngine;

/// <summary>The ClothShop scene, built in code.</summary>
public static class ClothShopScene
{
    public static void Build()
    {
        ButtonsHandlerScript handler = Shared.Basics();
    }
}
