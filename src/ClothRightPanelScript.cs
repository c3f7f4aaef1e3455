/*
 * Builds a vertically scrolling list of item buttons for one category and turns drags and taps on
 * it into scrolling, equipping or buying. Init destroys the previous buttons, creates one per item
 * in the provider's array, sets each button's state from PlayerPrefs and the current level, and
 * stacks them downward. Update starts a drag only when the press lands on this panel's own
 * collider, moves ParentForMove vertically while the button is held, and on release treats small
 * total movement as a tap on the button under the pointer. The tap path and MoveUp read
 * Containers, so Init must have run before a press on the panel.
 */
using UnityEngine;
using SmartLocalization;

//Этот скрипт описывает правую панель
public class ClothRightPanelScript : MonoBehaviour 
{
    /// <summary>
    /// Static, so the value is shared by every instance of this script. It is true from a press on
    /// the panel until the release frame.
    /// </summary>
    public static bool  Tap = false;
    
    private GameObject[]    Containers;
    public GameObject   ParentForMove;
    public GameObject   CurrentItem;
    public GameObject   ItemContainer;
    public GameObject   ButtonPrototype;
    /// <summary>
    /// Cached world position of ParentForMove. Init captures it, and MoveUp and MoveDown change it
    /// and write it back.
    /// </summary>
    private Vector3     ParentPosition;
    /// <summary>
    /// Vertical spacing between buttons, also used to set the tap threshold in Update.
    /// </summary>
    public float        DeltaPosition;
    public float        FirstPosition;
    public float        LastPosition;
    public Camera       CurrentCamera;
    
    /// <summary>
    /// Total absolute vertical travel since the press, used to tell a drag from a tap.
    /// </summary>
    private float       AbsOffset;
    private float       MousePosition;   
    
    private GameObject  PressedContainer;
    
    public int          CurrentItemIndex;
    public GameObject   Character;

    private ClothProvider   Provider;
    
    public string       WearingKey;
    public string       PutOnKey;
    
    /// <summary>
    /// Read once in Awake, so later level changes do not affect lock labels until this object is
    /// created again.
    /// </summary>
    private int         CurrentLevel;
    
    //Инициализируем панель. Получаем провайдер одежды и проставляем индекс текущего элемента
    private void Awake() 
    {
        // Requires an object tagged "ClothProvider" with a ClothProvider component; otherwise this
        // line throws.
        Provider = GameObject.FindGameObjectWithTag("ClothProvider").GetComponent<ClothProvider>();
        
        CurrentItemIndex = 0;
        
        CurrentLevel = AntiCheat.GetInt("CurrentLevel", 0);
    }
	
    //Отслеживаем нажатия
    private void Update() 
    {
        Vector3	PointCoords = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
        
        // Computed every frame, so on the release frame it holds the colliders under the pointer
        // at release, which is what the tap test uses.
        Collider2D[] Points = Physics2D.OverlapPointAll(PointCoords);
		
		if(Input.GetMouseButtonDown(0))
		{
			PressedContainer = null;
			
            foreach(Collider2D Hit in Points)
            {
                // Compares against this panel's own collider, so only presses that start on the
                // panel begin a drag.
                if(collider2D == Hit)
                {
                    Tap = true;
                    AbsOffset = 0;
                    MousePosition = CurrentCamera.ScreenToWorldPoint(Input.mousePosition).y;
                }
            }
		}

        if(Input.GetMouseButton(0) && Tap)
        {
            // Per-frame movement in world units. Moving up gives a positive value and calls
            // MoveUp; moving down calls MoveDown with the absolute value.
            float   OffsetY = CurrentCamera.ScreenToWorldPoint(Input.mousePosition).y - MousePosition;

            AbsOffset  += Mathf.Abs(OffsetY);
            
            if (OffsetY < 0)
                MoveDown(Mathf.Abs(OffsetY));
            else if (OffsetY > 0)
                MoveUp(OffsetY);
            
        // Resetting the reference keeps each frame's offset incremental instead of cumulative.
        MousePosition = CurrentCamera.ScreenToWorldPoint(Input.mousePosition).y;
        }
        else if(Tap == true)
        {
            Tap = false;
            
            // Tap threshold: for example, with DeltaPosition 1.2, total movement up to 0.2 world
            // units counts as a tap.
            if(AbsOffset <= (DeltaPosition / 6.0f) )
            {
                for(int i = 0; i < Containers.Length; i++)
                {   
                    foreach(Collider2D Hit in Points)
                    {
                        if(Containers[i].collider2D == Hit)
                        {
                            PressedContainer = Containers[i];
                            
                            // The button index equals the item index because Init creates buttons
                            // in array order.
                            Provider.ChoosedIndex = i;
                            
                            foreach(GameObject Container in Containers)
                                Container.GetComponent<ClothItemButton>().Indicator.SetActive(false);
                            
                            // The indicator moves to the tapped button whether or not the item is
                            // owned.
                            Containers[i].GetComponent<ClothItemButton>().Indicator.SetActive(true);
                            
                            // CheckChoosing saves the choice before RefreshMaterials runs, so the
                            // character picks up the new selection.
                            if(Provider.CheckChoosing())
                            {
                                Character.GetComponent<CharacterScript>().RefreshMaterials();

                                // All labels are reset to "put on" first, and then only the tapped
                                // button is switched to "wearing".
                                foreach(GameObject Container in Containers)
                                {
                                    Container.GetComponent<ClothItemButton>().Label.GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(PutOnKey);
                                    Container.GetComponent<ClothItemButton>().PutOnButton.SetActive(true);
                                }
                                
                                Containers[i].GetComponent<ClothItemButton>().Label.GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(WearingKey);
                                Containers[i].GetComponent<ClothItemButton>().PutOnButton.SetActive(false);
                                GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(20);
                                
                                // PlayQueued starts "IdleNormal" once the category clip finishes.
                                Character.animation.Play(Provider.GetAnimationName());
                                Character.animation.PlayQueued("IdleNormal");
                            }
                            else
                            {
                                // A locked item is bought only when its buy button is visible.
                                // Level-locked items have it hidden, so a tap on them only moves
                                // the indicator.
                                if(Containers[i].GetComponent<ClothItemButton>().BuyButton.active)
                                    Containers[i].GetComponent<ClothItemButton>().BuyButton.GetComponent<Button>().Callback();
                            }
                            
                            // Stops scanning colliders once the button is found; the check below
                            // then stops the outer loop.
                            break;
                        }
                    }
                    
                    if(PressedContainer != null)
                        break;
                }
            }
       }
    }
    
    //Поднимаем эту панель
    void MoveUp(float delta)
    {
        // With fewer than 3 buttons the list cannot scroll up.
        if(Containers.Length < 3)
            return;
        
        // Stops scrolling when the last button's world y plus delta would reach LastPosition. For
        // example, with the last button at -3.5, delta 0.6 and LastPosition -3, the move is
        // refused.
        if(Containers[Containers.Length - 1].transform.position.y + delta >= LastPosition)
            return;
        
        ParentPosition.y = ParentPosition.y + delta;
        ParentForMove.transform.position = ParentPosition;
    }
    
    //Опускаем эту панель
    void MoveDown(float delta)
    {
        // Clamps the parent's world y at 0, the resting position when the list is scrolled fully
        // down.
        if(ParentPosition.y - delta <= 0)
        {
            ParentPosition.y = 0;
            ParentForMove.transform.position = ParentPosition;
            return;
        }
        
        ParentPosition.y = ParentPosition.y - delta;
        ParentForMove.transform.position = ParentPosition;
    }
    
    //Инициализируем панель, в зависимости от категории
    public void Init(int Category)
    {
        GameObject[] Items = Provider.GetItemsArray(Category);
        
        // Set here so that later CheckChoosing and UnlockCurrent calls act on this category.
        Provider.ChoosedCategory = Category;
        
        //Удаляем все контейнеры (если они были)
        if(Containers != null)     
        {
            // Unity's Destroy takes effect at the end of the frame; the array is replaced right
            // after, so the old objects are no longer referenced.
            foreach(GameObject Container in Containers)
                Destroy(Container);
        }
        
        //Заново инициализируем массив контейнеров
        Containers = new GameObject[Items.Length];
        
        //Инициализируем элементы каждого контейнера
        for(int i = 0; i < Items.Length; i++)
        {
            Containers[i] = (GameObject) Instantiate(ButtonPrototype);
            
            // The buy button shows the price and gets this camera. Its component is disabled, so
            // its Unity update callbacks do not run; a tap in Update calls its Callback directly
            // instead.
            Containers[i].GetComponent<ClothItemButton>().BuyButton.GetComponent<Button>().ChangeText(string.Empty, "q" + Items[i].GetComponent<ClothItem>().Price.ToString(), true);
            Containers[i].GetComponent<ClothItemButton>().BuyButton.GetComponent<Button>().CurrentCamera = CurrentCamera;
            Containers[i].GetComponent<ClothItemButton>().BuyButton.GetComponent<Button>().enabled = false;
            
            Containers[i].GetComponent<ClothItemButton>().LockLabel.SetActive(false);
            
            // There are three states. An owned item shows "wearing" or a "put on" button. An item
            // above the current level shows a lock label. Anything else shows the buy button.
            if(PlayerPrefs.GetInt("Cloth_Unlocked_" + Category.ToString() + "_" + i.ToString(), 0) == 1)
            {
                Containers[i].GetComponent<ClothItemButton>().BuyButton.SetActive(false);
                
                Containers[i].GetComponent<ClothItemButton>().Label.SetActive(true);
                
                if(PlayerPrefs.GetInt("Choosed_" + Category.ToString(), 0) == i)
                {
                    Containers[i].GetComponent<ClothItemButton>().Label.GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(WearingKey);
                    Containers[i].GetComponent<ClothItemButton>().PutOnButton.SetActive(false);
                }
                else
                {
                    Containers[i].GetComponent<ClothItemButton>().Label.GetComponent<TextMesh>().text = LanguageManager.Instance.GetTextValue(PutOnKey);
                    Containers[i].GetComponent<ClothItemButton>().PutOnButton.SetActive(true);
                }
            }
            else
            {
                // Strictly greater, so an item whose UnlockLevel equals the current level can be
                // bought.
                if(Items[i].GetComponent<ClothItem>().UnlockLevel > CurrentLevel)
                {
                    Containers[i].GetComponent<ClothItemButton>().LockLabel.SetActive(true);
                    
                    Containers[i].GetComponent<ClothItemButton>().LockLabel.GetComponent<TextMesh>().text = Items[i].GetComponent<ClothItem>().UnlockLevel.ToString() + " " + LanguageManager.Instance.GetTextValue("LockedKey");
                    
                    Containers[i].GetComponent<ClothItemButton>().BuyButton.SetActive(false);
                }
                else
                    Containers[i].GetComponent<ClothItemButton>().BuyButton.SetActive(true);
                
                Containers[i].GetComponent<ClothItemButton>().Label.SetActive(false);
            }
            
            Containers[i].GetComponent<ClothItemButton>().Indicator.SetActive(false);
            
            // The item image goes under the button's Container and gets its layer, so the same
            // camera renders it.
            GameObject  ItemImage = (GameObject) Instantiate(Items[i].GetComponent<ClothItem>().Image);
            
            ItemImage.transform.position = Containers[i].GetComponent<ClothItemButton>().Container.transform.position;
            ItemImage.transform.parent = Containers[i].GetComponent<ClothItemButton>().Container.transform;
            ItemImage.layer = Containers[i].layer;
            // Each button is placed at the parent's position before parenting; its final
            // localPosition is set in the layout loop below.
            Containers[i].transform.position = ParentForMove.transform.position;
            Containers[i].transform.localScale = transform.localScale;
            Containers[i].transform.parent = ParentForMove.transform;
            
            Containers[i].SetActive(true);
        }
        
        // Captured after the buttons are attached, so drags start from the parent's current
        // position.
        ParentPosition = ParentForMove.transform.position;
        
        // Layout goes downward: with FirstPosition 2 and DeltaPosition 1.5, buttons sit at local y
        // 2, 0.5, -1 and so on.
        Vector3 ItemPosition = new Vector3(0, FirstPosition, 0);
        
        foreach(GameObject Container in Containers)
        {
            Container.transform.localPosition = ItemPosition;

            ItemPosition.y -= DeltaPosition;
        }
        
        // The saved choice index is used directly as a button index, with 0 as the default.
        Containers[PlayerPrefs.GetInt("Choosed_" + Category.ToString(), 0)].GetComponent<ClothItemButton>().Indicator.SetActive(true);
    }
}
