/*
 * Builds the horizontal strip of category icons and switches the right panel between categories.
 * Start creates one icon per Provider.Icons entry, each with a divider, lays them out left to
 * right, and selects category 0 through ChangeCategory. Update starts a drag only on a press over
 * this strip's own collider, scrolls ParentForMove horizontally while held, and on release treats
 * small movement as a tap on the icon recorded at press time. An icon's index in Containers is the
 * category index passed to the right panel and the provider.
 */
using System;
using UnityEngine;

//Тут работа с левой панелью. С кнопочками
public class ClothShopScript : MonoBehaviour 
{
    private GameObject[]    Containers;
    public GameObject       ParentForMove;
    public Camera           CurrentCamera;
    public int              CategoryIndex;
    public GameObject       RightPanel;
    public ClothProvider    Provider;
    public GameObject       Character;
    public GameObject       Divider;
    
    private Vector3         ParentPosition;
    public float            DeltaPosition;
    public float            FirstPosition;

    /// <summary>
    /// Per-instance flag, unlike the static one in ClothRightPanelScript. It is true while a press
    /// that started on the strip is held.
    /// </summary>
    private bool            Tap;
    private float           AbsOffset;
    private float           MousePosition;  

    private GameObject      PressedContainer;
    private bool            Choose = false;
    
    /// <summary>
    /// The previously highlighted icon, which ChangeCategory switches off before highlighting the
    /// new one.
    /// </summary>
    private int             PrevIndex;
    
    private void Start() 
    {
        // Replaces any value assigned in the inspector with the provider found by tag.
        Provider = GameObject.FindGameObjectWithTag("ClothProvider").GetComponent<ClothProvider>();
        PrevIndex = 0;
        CategoryIndex = 0;
        Containers = new GameObject[Provider.Icons.Length];
        
        for(int i = 0; i < Provider.Icons.Length; i++)
        {
            Containers[i] = (GameObject) Instantiate(Provider.Icons[i]);
            
            Containers[i].transform.position = ParentForMove.transform.position;
            Containers[i].transform.localScale = transform.localScale;
            Containers[i].transform.parent = ParentForMove.transform;
        
            GameObject  DividerInstance = (GameObject) Instantiate(Divider);
            DividerInstance.transform.parent = Containers[i].transform;
            DividerInstance.transform.localScale = Containers[i].transform.localScale;
            
            Vector3 DividerPosition = Containers[i].transform.position;
            DividerPosition.z--;
            // Places the divider past the icon's center by half a spacing minus 0.2; for example,
            // DeltaPosition 2 gives an offset of 0.8. It is also shifted by -1 on z.
            DividerPosition.x += DeltaPosition / 2 - 0.2f;
            DividerInstance.transform.position = DividerPosition;
            DividerInstance.layer = Containers[i].layer;
        }
        
        ParentPosition = ParentForMove.transform.position;
        
        Vector3 IconPosition = new Vector3(FirstPosition, 0, 0);
        
        foreach(GameObject Container in Containers)
        {
            Container.transform.localPosition = IconPosition;

            // Icons are laid out left to right from FirstPosition, each DeltaPosition further
            // along.
            IconPosition.x += DeltaPosition;
        }   
        
        ChangeCategory();
    }
    
    //Обрабатываем нажатия
    private void Update() 
    {
        // Reasserts the current icon's highlight every frame.
        Containers[CategoryIndex].GetComponent<SlideButtonScript>().SetActive(true);
        
        if(Input.GetMouseButtonDown(0))
        {
			PressedContainer = null;
			
			Vector3 MouseCoords = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
			
			Collider2D[] Points = Physics2D.OverlapPointAll(MouseCoords);
			
			//Чтобы понять можно ли двигать панель
			foreach(Collider2D Hit in Points)
			{
				if(collider2D == Hit)
				{
						Tap = true;
						AbsOffset = 0;
						MousePosition = CurrentCamera.ScreenToWorldPoint(Input.mousePosition).x;
				}
			}
			
			//Чтобы понять есть ли нажатый контейнер
            foreach(GameObject  Container in Containers)
            {
                foreach(Collider2D Hit in Points)
                {
                    // The pressed icon is found at press time, whereas the right panel finds its
                    // button at release.
                    if(Container.collider2D == Hit)
                    {
                        PressedContainer = Container;
                        break;
                    }
                }
                
                if(PressedContainer != null)
                    break;
            }
		}
		
		if(Input.GetMouseButton(0) && Tap)
		{
		    //Двигаем панель
			float	OffsetX = CurrentCamera.ScreenToWorldPoint(Input.mousePosition).x - MousePosition;
			
			AbsOffset  += Mathf.Abs(OffsetX);
			
			if (OffsetX < 0)
				MoveLeft(Mathf.Abs(OffsetX));
			else if (OffsetX > 0)
				MoveRight(OffsetX);
			
			MousePosition = CurrentCamera.ScreenToWorldPoint(Input.mousePosition).x;
		}
		else if(Tap == true)
		{
			Tap = false;
			
			//Если кликнули на любой из контейнеров
			if(AbsOffset <= (DeltaPosition / 2))
            {
                if(PressedContainer != null)
                {
                    Containers[CategoryIndex].GetComponent<SlideButtonScript>().SetActive(false);
                    
				    // The icon's index in Containers becomes the category index.
				    CategoryIndex = Array.IndexOf(Containers, PressedContainer);
				    
				    Containers[CategoryIndex].GetComponent<SlideButtonScript>().SetActive(true);
					ChangeCategory();
			    
			        GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(19);
                }
            }
		}
    }
    
    //Меняем категорию
    public void ChangeCategory()
    {
        // Order matters: the old highlight goes off, the new one comes on, the right panel is
        // rebuilt for the category, and only then is PrevIndex updated.
        Containers[PrevIndex].GetComponent<SlideButtonScript>().SetActive(false);
        Containers[CategoryIndex].GetComponent<SlideButtonScript>().SetActive(true);
        
        RightPanel.GetComponent<ClothRightPanelScript>().Init(CategoryIndex);
        
        PrevIndex = CategoryIndex;
    }
    
    //Обновляем перса исходя из текущего набора вещей
    public void UpdateCharacter()
    {
        // Repeats the refresh, sound and animation sequence the right panel runs after a
        // successful choice, using the provider's current ChoosedCategory.
        Character.GetComponent<CharacterScript>().RefreshMaterials();
                
        GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(20);
        
        Character.animation.Play(Provider.GetAnimationName());
        Character.animation.PlayQueued("IdleNormal");
    }
    
    //Сдвинуть панели
    void MoveLeft(float delta)
    {
        // With fewer than 6 icons the strip cannot scroll left.
        if(Containers.Length < 6)
            return;
            
        // Left limit: with FirstPosition 0, DeltaPosition 1 and scale 1, the move is refused once
        // the last icon would reach x at or below 4.3.
        if(Containers[Containers.Length - 1].transform.position.x - delta <= (FirstPosition + (DeltaPosition * 4 * transform.localScale.x) + 0.3f))
			return;
			
        ParentPosition.x -= delta;
        ParentForMove.transform.position = ParentPosition;
    }
    
    //Сдвинуть панели
    void MoveRight(float delta)
    {
        // Clamps the parent's world x at 0, the fully scrolled-right position.
        if (ParentPosition.x + delta >= 0)
        {
            ParentPosition.x = 0;
            ParentForMove.transform.position = ParentPosition;
            return;
        }
        
        ParentPosition.x += delta;
        ParentForMove.transform.position = ParentPosition;
    }
}
