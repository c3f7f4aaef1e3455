using UnityEngine;

/// <summary>
/// The AxeShop scene, built in code: the up panel, the preview axe (turned by dragging), the stats panel on the
/// right with Buy, and the strip of axe buttons at the bottom.
/// </summary>
public static class AxeShopScene
{
    public static void Build()
    {
        GameObject panels = Shared.ShopPanels(out ButtonsHandlerScript handler);
        Camera camera = Camera.main;

        // Made before the strip: the bars clear themselves in Start, before the strip's Start fills them.
        GameObject right = Kit.Obj("AxeShopPanel", panels, 1.9f, 0);
        AxeShopPanel panel = right.AddComponent<AxeShopPanel>();
        panel.MaxAcuracy = 6f;
        panel.FirstLabel = Kit.Text("AxeTitle", right, 0, 3.2f);
        panel.SecondLabel = Kit.Text("AxeText", right, 0, 2.5f);
        panel.Fluctuation = Bar("Wobble", right, 1.5f);
        panel.Power = Bar("Power", right, 0.5f);
        panel.Acuracy = Bar("Accuracy", right, -0.5f);
        panel.BuyButton = Kit.Button("Buy", right, 0, -1.8f, DialogType.Shop, ButtonName.Buy, "Buy", 2.4f).gameObject;
        panel.PurchasedLabel = Kit.Label("Purchased", right, 0, -1.8f, "Purchased");
        panel.LockedLabel = Kit.Text("Locked", right, 0, -1.8f);

        GameObject container = Kit.Obj("AxeContainer", null, -1.8f, 0.3f);
        container.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);

        GameObject strip = Kit.Tagged("LowerPanel", "AxeStrip", panels, 0, -5.2f);
        Kit.Box(strip, Shared.Width, 1.6f);
        SwipeScript swipe = strip.AddComponent<SwipeScript>();
        swipe.ParentForMove = Kit.Obj("AxeStripItems", panels, 0, -5.2f);
        swipe.AxeContainer = container;
        swipe.CurrentCamera = camera;
        swipe.RightPanel = right;
        swipe.FirstPosition = -2.5f;
        swipe.DeltaPosition = 1.3f;

        GameObject preview = Kit.Obj("AxePreview", panels, -1.8f, 0.3f);
        Kit.Box(preview, 3.4f, 7f);
        AxeRotationScript rotation = preview.AddComponent<AxeRotationScript>();
        rotation.CurrentCamera = camera;
        rotation.Around = container;

        handler.NeedMoneyInstance = Shared.NeedMoney();
    }

    /// <summary>A caption and a bar of ten indicators.</summary>
    static GameObject Bar(string name, GameObject parent, float y)
    {
        Kit.Label(name + "Caption", parent, 0, y + 0.35f, "Axe" + name);
        GameObject bar = Kit.Obj(name, parent, 0, y);
        AxeProgressBar b = bar.AddComponent<AxeProgressBar>();
        b.Indicators = new GameObject[10];
        for (int i = 0; i < 10; i++) b.Indicators[i] = Kit.Text(name + (i + 1), bar, -1.35f + i * 0.3f, 0, "■");
        return bar;
    }
}
