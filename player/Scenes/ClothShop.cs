using UnityEngine;

/// <summary>
/// The ClothShop scene, built in code: the up panel, the character on the left, the items of the chosen category
/// on the right (a list scrolled up and down) and the strip of the six category icons at the bottom.
/// </summary>
public static class ClothShopScene
{
    public static void Build()
    {
        GameObject panels = Shared.ShopPanels(out ButtonsHandlerScript handler);
        Camera camera = Camera.main;

        // The character is one of the panels the coins dialog covers: the handler's Start would hide a Character it holds.
        GameObject character = Shared.Character(camera, -1.9f, 0.3f);
        character.transform.parent = panels.transform;

        GameObject right = Kit.Obj("ClothRightPanel", panels, 1.9f, -0.2f);
        Kit.Box(right, 3.4f, 8.2f);
        ClothRightPanelScript list = right.AddComponent<ClothRightPanelScript>();
        list.ParentForMove = Kit.Obj("ClothItems", panels, 1.9f, 0);
        list.ButtonPrototype = ItemPrototype();
        list.CurrentCamera = camera;
        list.FirstPosition = 2.4f;
        list.DeltaPosition = 3f;
        list.LastPosition = -2.6f;
        list.Character = character;
        list.WearingKey = "Wearing";
        list.PutOnKey = "PutOn";
        handler.ClothShopRightPanel = right;

        GameObject strip = Kit.Obj("CategoryStrip", panels, 0, -5.2f);
        Kit.Box(strip, Shared.Width, 1.6f);
        ClothShopScript categories = strip.AddComponent<ClothShopScript>();
        categories.ParentForMove = Kit.Obj("CategoryItems", panels, 0, -5.2f);
        categories.CurrentCamera = camera;
        categories.RightPanel = right;
        categories.Character = character;
        categories.Divider = Kit.Prefab(Kit.Sprite("Divider", null, 0, 0, 0.05f, 1f));
        categories.FirstPosition = -2.5f;
        categories.DeltaPosition = 1.3f;
        handler.ClothShopInstance = strip;

        handler.NeedMoneyInstance = Shared.NeedMoney();
    }

    /// <summary>One entry of the list: the item's picture, its put on / wearing label, its price on Buy or its lock.</summary>
    static GameObject ItemPrototype()
    {
        GameObject item = Kit.Sprite("ClothItem", null, 0, 0, 3.2f, 2.8f, true);
        ClothItemButton b = item.AddComponent<ClothItemButton>();
        b.Indicator = Kit.Text("Chosen", item, -1.4f, 1f, "▶");
        b.Container = Kit.Obj("Picture", item, -0.8f, 0.2f);
        b.PutOnButton = Kit.Sprite("PutOnButton", item, 0.7f, 0.2f, 1.6f, 0.7f);
        b.Label = Kit.Text("ClothLabel", item, 0.7f, 0.2f);
        b.BuyButton = Kit.Button("BuyCloth", item, 0.7f, -0.7f, DialogType.Shop, ButtonName.BuyCloth, "Buy", 1.6f, 0.7f).gameObject;
        b.LockLabel = Kit.Text("ClothLocked", item, 0.7f, -0.7f);
        return Kit.Prefab(item);
    }
}
