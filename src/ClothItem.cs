/*
 * Data holders without logic: a clothing item's price, unlock level, image, material and model
 * index, and references to its shop entry's parts.
 */
using UnityEngine;
using SmartLocalization;

public class ClothItem : MonoBehaviour
{
    public int Price;
    public int UnlockLevel;
    public GameObject Image;
    public Material ClothMaterial;
    public int ModelIndex;
}

public class ClothItemButton : MonoBehaviour
{
    public GameObject BuyButton;
    public GameObject Container;
    public GameObject Indicator;
    public GameObject Label;
    public GameObject PutOnButton;
    public GameObject LockLabel;
}
