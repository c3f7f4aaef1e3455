/*
 * Keeps six clothing categories as item arrays and saves which items are unlocked and which one is
 * worn in each category. It uses PlayerPrefs keys of the form "Cloth_Unlocked_{category}_{index}"
 * and "Choosed_{category}". The panels set ChoosedCategory and ChoosedIndex first, then call
 * CheckChoosing, UnlockCurrent or ChooseCurrent, which act on that pair. The per-category getters
 * read the saved choice back to return a material or model index for the character. Awake builds
 * AllItems, so every other member depends on it having run.
 */
using System.Collections;
using UnityEngine;

public class ClothProvider : MonoBehaviour 
{
    public GameObject[]     Heads;
    public GameObject[]     Hats;
    public GameObject[]     Jakets;
    public GameObject[]     Pants;
    public GameObject[]     Shoes;
    public GameObject[]     Gloves;
    
    /// <summary>
    /// One prefab per left-panel button; ClothShopScript instantiates them in order, and a button's
    /// position in this array is the category index it selects.
    /// </summary>
    public GameObject[]     Icons;
    
    /// <summary>
    /// Selection cursor written by the panels. It is not range-checked, so a pair outside the
    /// category's array throws on the first indexed access.
    /// </summary>
    public int              ChoosedCategory;
    public int              ChoosedIndex;
    public GameObject       Character;
 
    /// <summary>
    /// Holds GameObject[] entries, one per category, and each element must be cast back on read. An
    /// entry's position in this list is the category number used everywhere else.
    /// </summary>
    private ArrayList       AllItems;
   
    //Инициализируем группу, добавляем все категории во внутренний список
    //Выдаем первоначальную одежду игроку
    private void Awake()
    {
        AllItems = new ArrayList();
        
        //Нулевая категория это ВСЕГДА ГОЛОВА!
        //После этого, он всегда будет обрабатываться отдельно и проставляться отдельным образом
        AllItems.Add(Heads);
        // The order of these Adds fixes indices 1 to 5 (hats, jackets, pants, shoes, gloves),
        // which the getters below and the GetAnimationName switch rely on.
        AllItems.Add(Hats);
        AllItems.Add(Jakets);
        AllItems.Add(Pants);
        AllItems.Add(Shoes);
        AllItems.Add(Gloves);
        
        // Marks item 0 of every category as owned on each Awake, for example "Cloth_Unlocked_3_0"
        // for pants. This matches the default of 0 that the "Choosed_" reads fall back to, so the
        // default choice is always an unlocked item.
        for(int i = 0; i < AllItems.Count; i++)
            PlayerPrefs.SetInt("Cloth_Unlocked_" + i.ToString() + "_0", 1);
    }
    
    public ArrayList UnlockedOnLevel()
    {
        // The level is read through AntiCheat with key "CurrentLevel" and default 0.
        int CurrentLevel = AntiCheat.GetInt("CurrentLevel", 0);
        
        ArrayList Res = new ArrayList();
        
        foreach(GameObject[] Category in AllItems)
        {
            foreach(GameObject Item in Category)
            {
                // Uses strict equality, so only items that unlock at exactly this level are
                // returned, not earlier ones. Results follow category order, then array order, and
                // an item without a ClothItem component throws here.
                if(Item.GetComponent<ClothItem>().UnlockLevel == CurrentLevel)
                    Res.Add(Item);
            }
        }
        
        return Res;
    }
    
    private void Update()
    {
    }
    
    //Возвращаем массив с любой категории
    public GameObject[] GetItemsArray(int CategoryIndex)
    {
        // A CategoryIndex outside 0 to 5 throws ArgumentOutOfRangeException from the ArrayList.
        return (GameObject[])AllItems[CategoryIndex];
    }
    
    //Возвращает цену на текущий предмет
    public int GetCurrentPrice()
    {
        return (((GameObject[])AllItems[ChoosedCategory])[ChoosedIndex].GetComponent<ClothItem>().Price);
    }
    
    //Проставляем, что текущий предмет разблокирован
    public void UnlockCurrent()
    {
        // Buying also equips the item, because the unlock flag is written and then ChooseCurrent
        // saves the same index as the worn one.
        PlayerPrefs.SetInt("Cloth_Unlocked_" + ChoosedCategory.ToString() + "_" + ChoosedIndex.ToString(), 1);
        
        ChooseCurrent();
    }
    
    //Проставляем текущий предмет выбранным
    public void ChooseCurrent()
    {
        // Stores an index, not an object, so reordering a category array changes which item a
        // saved choice points to.
        PlayerPrefs.SetInt("Choosed_" + ChoosedCategory.ToString(), ChoosedIndex);
    }
    
    //Получаем текущий материал
    private Material GetMaterial(int Category, int index)
    {
        return (((GameObject[])AllItems[Category])[index].GetComponent<ClothItem>().ClothMaterial);
    }
    
    //Узнаем модель текущего предмета
    private int GetModelIndex(int Category, int index)
    {
        return (((GameObject[])AllItems[Category])[index].GetComponent<ClothItem>().ModelIndex);
    }
    
    //Узнаем модель предмета из этой категории 
    private int GetCurrentModel(int Category)
    {
        // Falls back to index 0 when nothing has been saved, which Awake has unlocked.
        int Index = PlayerPrefs.GetInt("Choosed_" + Category.ToString(), 0);
        
        return(GetModelIndex(Category, Index));
    }
    
    //Узнаем материал из этой категории 
    private Material GetCurrentMaterial(int Category)
    {
        int Index = PlayerPrefs.GetInt("Choosed_" + Category.ToString(), 0);
        
        return( GetMaterial(Category, Index) );
    }
    
    //Ниже идут геттеры для всех категорий
    public Material GetCurrentHead()
    {
        // Category numbers follow the Add order in Awake: 0 head, 1 hat, 2 jacket, 3 pants, 4
        // shoes (returned as "Boots"), 5 gloves.
        return( GetCurrentMaterial(0) );
    }
    
    public Material GetCurrentHat()
    {
        return( GetCurrentMaterial(1) );
    }
    
    public Material GetCurrentJacket()
    {
        return( GetCurrentMaterial(2) );
    }
    
    public Material GetCurrentPants()
    {
        return( GetCurrentMaterial(3) );
    }
    
    public Material GetCurrentBoots()
    {
        return( GetCurrentMaterial(4) );
    }   
    
    public Material GetCurrentGloves()
    {
        return( GetCurrentMaterial(5) );
    }
    
    public int GetCurrentHeadModel()
    {
        // Same mapping as the material getters, but these return the item's ModelIndex instead of
        // its material.
        return( GetCurrentModel(0) );
    }
    
    public int GetCurrentHatModel()
    {
        return( GetCurrentModel(1) );
    }
    
    public int GetCurrentJacketModel()
    {
        return( GetCurrentModel(2) );
    }
    
    public int GetCurrentPantsModel()
    {
        return( GetCurrentModel(3) );
    }
    
    public int GetCurrentBootsModel()
    {
        return( GetCurrentModel(4) );
    }   
    
    public int GetCurrentGlovesModel()
    {
        return( GetCurrentModel(5) );
    }
    
    //Удостоверяемся, что предмет разблокирован. Выбираем его, если да
    public bool CheckChoosing()
    {
        // Succeeds only when the saved flag is exactly 1. On success the choice is saved as a side
        // effect; a locked item leaves the saved choice untouched.
        if(PlayerPrefs.GetInt("Cloth_Unlocked_" + ChoosedCategory.ToString() + "_" + ChoosedIndex.ToString(), 0) == 1)
        {
            ChooseCurrent();
            
            return true;
        }
        
        return false;
    }
    
    //Возвращаем текущую анимку (ту что выбрал)
    public string GetAnimationName()
    {
        // Plays a category sound as a side effect and returns a clip name. Category 0 (head) and
        // any unlisted value fall through to "IdleNormal" with no sound.
        switch(ChoosedCategory)
        {
        case 1:
            {
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(31);
                return "NewHat";
            }
            
        case 2:
            {
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(32);
                return "NewJacket";
            }
            
        case 3:
            {
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(34);
                return "NewPants";
            }
            
        case 4:
            {
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(35);
                return "NewShoes";
            }
            
        case 5:
            {
                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(30);
                return "NewGloves";
            }
            
        default:
            return "IdleNormal";
        }
    }
}
