/*
 * Runs the axe shop carousel. Start fixes the language, builds one slide button per axe laid out
 * in a row under ParentForMove, marks buttons locked by level, and shows the current axe. Each
 * frame, a press on this object's collider starts a horizontal drag that scrolls the row; a
 * release after little movement selects the button under the press, and SetAxe rebuilds the
 * preview and shop panel. Selecting a purchased axe makes it the provider's current axe and saves
 * it.
 */
using UnityEngine;
using SmartLocalization;

public class SwipeScript : MonoBehaviour {
	GameObject[] Containers;
	public GameObject ParentForMove;
	
	public GameObject CurrentAxe;
	public GameObject AxeContainer;
	
	Vector3 ParentPosition;
	public float DeltaPosition;
	public float FirstPosition;
	
	public Camera CurrentCamera;
	public GameObject RightPanel;
	
	/// <summary>
	/// True from a press on this object's own collider until release.
	/// </summary>
	bool Tap;
	/// <summary>
	/// Total distance dragged since the press, in either direction; it decides whether a release
	/// counts as a tap.
	/// </summary>
	float AbsOffset;
	float MousePosition;
	/// <summary>
	/// First container found under the press point, or null.
	/// </summary>
	GameObject PressedContainer;
	
	public int CurrentItemIndex;
	public AxeProvider Provider;
	int CurrentLevel;
	/// <summary>
	/// Parallel to Containers: true where the axe's UnlockLevel is above the player's level.
	/// </summary>
	bool[] Locked;
	
	void OnChangeLanguage(LanguageManager thislanguagemanager)
	{
	}
	
	void OnDestroy()
	{
		if (LanguageManager.HasInstance)
		{
			LanguageManager.Instance.OnChangeLanguage-=OnChangeLanguage;
		}
	}
	
	void Start () {
		LanguageManager languageManager = LanguageManager.Instance;
		languageManager.OnChangeLanguage+=OnChangeLanguage;
		
		SmartCultureInfo systemLanguage=languageManager.GetSupportedSystemLanguage() ?? new SmartCultureInfo();
		
		// Any language other than Russian is forced to English before being applied.
		if (systemLanguage.languageCode!="ru")
			systemLanguage.languageCode="en";
		
		languageManager.ChangeLanguage(systemLanguage.languageCode);
		CurrentLevel=AntiCheat.GetInt("CurrentLevel",0);
		
		Provider=GameObject.FindGameObjectWithTag("AxeProvider").GetComponent<AxeProvider>();
		CurrentItemIndex=AxeProvider.CurrentAxe;
		
		Containers=new GameObject[Provider.Axes.Length];
		Locked=new bool[Provider.Axes.Length];
		
		for (int i=0; i<Provider.Axes.Length; i++)
		{
			// Each button starts inactive; Update highlights only the selected one.
			Containers[i]=(GameObject)Instantiate(Provider.Axes[i].GetComponent<MainAxeScript>().Button);
			Containers[i].transform.position=ParentForMove.transform.position;
			Containers[i].transform.localScale=transform.localScale;
			Containers[i].transform.parent=ParentForMove.transform;
            bool IsLocked = Provider.Axes[i].GetComponent<MainAxeScript>().Model.GetComponent<AxeScript>().UnlockLevel > CurrentLevel;
			Containers[i].GetComponent<SlideButtonScript>().Locked=IsLocked;
			Containers[i].GetComponent<SlideButtonScript>().SetActive(false);
			Locked[i]=IsLocked;
		}
		SetAxe();
        // Cleared after the first SetAxe so that opening the shop does not count as choosing a new
        // axe.
        AxeProvider.NewAxe = false;
		ParentPosition=ParentForMove.transform.position;
		// Buttons sit at FirstPosition, FirstPosition+DeltaPosition, and so on in the parent's
		// local space.
		Vector3 CurPos=new Vector3(FirstPosition,0,0);
		foreach (GameObject Container in Containers)
		{
			Container.transform.localPosition=CurPos;
			CurPos.x+=DeltaPosition;
		}
	}
	
	public void SetAxe()
	{
		Destroy(CurrentAxe);
		// The preview is a copy of the model with its Animator, AxeScript and Destroing switched
		// off, so it only sits at AxeContainer's pose.
		CurrentAxe=(GameObject)Instantiate(Provider.Axes[CurrentItemIndex].GetComponent<MainAxeScript>().Model);
		CurrentAxe.GetComponent<Animator>().enabled=false;
		CurrentAxe.GetComponent<AxeScript>().enabled=false;
		CurrentAxe.GetComponent<Destroing>().enabled=false;
		CurrentAxe.transform.localPosition=AxeContainer.transform.position;
		CurrentAxe.transform.localRotation=AxeContainer.transform.rotation;
		CurrentAxe.transform.localScale=AxeContainer.transform.localScale;
		RightPanel.GetComponent<AxeShopPanel>().UpdatePanel(CurrentItemIndex);
		RightPanel.GetComponent<AxeShopPanel>().LockedLabel.SetActive(false);
		// A saved flag of 1 means the axe was bought: it becomes current and is saved. Otherwise
		// the panel shows either the lock label with the required level or the buy button.
		if (PlayerPrefs.GetInt("Unlocked_"+CurrentItemIndex.ToString(),0)==1)
		{
			RightPanel.GetComponent<AxeShopPanel>().BuyButton.SetActive(false);
			RightPanel.GetComponent<AxeShopPanel>().PurchasedLabel.SetActive(true);
			AxeProvider.CurrentAxe=CurrentItemIndex;
			Provider.UpdateModel();
			PlayerPrefs.SetInt("CurrentAxe",CurrentItemIndex);
            AxeProvider.NewAxe = true;
		}
		else
		{
			if (Locked[CurrentItemIndex])
			{
				RightPanel.GetComponent<AxeShopPanel>().LockedLabel.SetActive(true);
				RightPanel.GetComponent<AxeShopPanel>().BuyButton.SetActive(false);
			    RightPanel.GetComponent<AxeShopPanel>().LockedLabel.GetComponent<TextMesh>().text=Provider.Axes[CurrentItemIndex].GetComponent<MainAxeScript>().Model.GetComponent<AxeScript>().UnlockLevel.ToString()+" "+LanguageManager.Instance.GetTextValue("LockedKey");
            }
            else
            {
				RightPanel.GetComponent<AxeShopPanel>().BuyButton.SetActive(true);
			}
			RightPanel.GetComponent<AxeShopPanel>().PurchasedLabel.SetActive(false);
		}
	}
	
	void Update () {
		// Reasserted every frame so the selected button stays highlighted.
		Containers[CurrentItemIndex].GetComponent<SlideButtonScript>().SetActive(true);
		if (Input.GetMouseButtonDown(0))
		{
			PressedContainer=null;
			Vector3 worldPos=CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
			
			Collider2D[] collidersUnderTouch = Physics2D.OverlapPointAll(worldPos);
			
			foreach (Collider2D col in collidersUnderTouch)
			{
				// A drag only starts when the press hits this object's own collider.
				if (this.collider2D==col)
				{
					Tap=true;
					AbsOffset=0;
					MousePosition=CurrentCamera.ScreenToWorldPoint(Input.mousePosition).x;
				}
			}
			
			foreach (GameObject Container in Containers)
			{
				foreach (Collider2D col in collidersUnderTouch)
				{
					if (Container.collider2D==col)
					{
						PressedContainer=Container;
						break;
					}
				}
				if (PressedContainer!=null)
					break;
			}
		}
		if ((Input.GetMouseButton(0))&&(Tap))
		{
			// World-space x moved since the last frame; negative moves the row left.
			float Offset=CurrentCamera.ScreenToWorldPoint(Input.mousePosition).x-MousePosition;
			AbsOffset+=Mathf.Abs(Offset);
			if (Offset<0)
			{
				MoveLeft(Mathf.Abs(Offset));
			}
			else
				if (Offset>0)
				{
					MoveRight(Offset);
				}
			MousePosition=CurrentCamera.ScreenToWorldPoint(Input.mousePosition).x;
		}
		else
			if (Tap)
			{
				Tap=false;
				// A release counts as a tap only if total travel is at most half a button spacing.
				// Example: DeltaPosition 1 with 0.4 travelled selects; 0.6 is treated as a scroll.
				if ((AbsOffset<=DeltaPosition/2)&&(PressedContainer!=null))
				{
					Containers[CurrentItemIndex].GetComponent<SlideButtonScript>().SetActive(false);
					CurrentItemIndex=System.Array.IndexOf(Containers,PressedContainer);
					Containers[CurrentItemIndex].GetComponent<SlideButtonScript>().SetActive(true);
					SetAxe();
                    // Sound 22 plays when AxeProvider.NewAxe is set.
                    if (AxeProvider.NewAxe)
                    {
                        GameObject.FindGameObjectWithTag("SoundsController").GetComponent<SoundsController>().PlaySound(22);
                    }
				}
			}
	}
	
	void MoveLeft(float delta)
	{
		// With fewer than 5 buttons the row never scrolls left.
		if (Containers.Length<5)
			return;
		
		// The whole step is refused, not clamped, once the last button would reach the limit.
		// Example: FirstPosition -2, DeltaPosition 1, scale 1 gives limit 2.3; last button at 2.5
		// with delta 0.3 would land at 2.2, so nothing moves.
		if (Containers[Containers.Length-1].transform.position.x-delta <= FirstPosition+DeltaPosition*4*transform.localScale.x+0.3f)
			return;
		
		ParentPosition.x-=delta;
		ParentForMove.transform.position=ParentPosition;
	}
	void MoveRight(float delta)
	{
		// The parent's x is clamped at 0, the row's rightmost stop.
		if (ParentPosition.x+delta >= 0)
		{
			ParentPosition.x=0;
			ParentForMove.transform.position=ParentPosition;
			return;
		}
		
		
		ParentPosition.x+=delta;
		ParentForMove.transform.position=ParentPosition;
	}
}
