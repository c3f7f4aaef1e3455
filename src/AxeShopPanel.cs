/*
 * Fills the shop card for one axe index. It sets three progress bars from the axe's stats, two
 * localized labels from its text keys, and the buy button's price text.
 */
using UnityEngine;

public class AxeShopPanel : MonoBehaviour {

	public GameObject BuyButton;
	public GameObject Fluctuation; 
	public GameObject Power; 
	public GameObject Acuracy; 
	public GameObject FirstLabel; 
	public GameObject SecondLabel; 
	public GameObject PurchasedLabel; 
	public GameObject LockedLabel; 
	
	private AxeProvider Provider;
	
	public float MaxAcuracy = 6f;
	
	void Awake()
	{
		Provider = GameObject.FindGameObjectWithTag("AxeProvider").GetComponent<AxeProvider>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdatePanel(int AxeIndex)
	{
		AxeScript axeCard = Provider.Axes[AxeIndex].GetComponent<MainAxeScript>().Model.GetComponent<AxeScript>();
		// The amplitude is measured against 0.4, so an amplitude of 0.2 shows as 50 percent.
		Fluctuation.GetComponent<AxeProgressBar>().SetValue ((int)(axeCard.FluctuationAmplitude*100/0.4f));
		// Power is passed straight through as a percentage.
		Power.GetComponent<AxeProgressBar>().SetValue (axeCard.Power);
		// An accuracy of 3 with MaxAcuracy 6 shows 50. SetValue caps any result above 100.
		Acuracy.GetComponent<AxeProgressBar>().SetValue ((int)(axeCard.Accuracy*100/MaxAcuracy));
		FirstLabel.GetComponent<TextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue (axeCard.FirstLabelKey);
		SecondLabel.GetComponent<TextMesh>().text = SmartLocalization.LanguageManager.Instance.GetTextValue (axeCard.SecondLabelKey);

		// The button text is "q" followed by the price, so a price of 500 reads "q500".
		BuyButton.GetComponent<Button>().ChangeText(string.Empty, "q"+axeCard.Price, true);
	}
}
