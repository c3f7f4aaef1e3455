/*
 * Lights a share of the indicator objects that matches a percentage capped at 100.
 */
using UnityEngine;

public class AxeProgressBar : MonoBehaviour {
	
	
	public GameObject[] Indicators;
	
	// Use this for initialization
	void Start () {
	
		foreach (GameObject g in Indicators)
		{
			g.SetActive(false);
		}
	}
	
	
	public void SetValue(int percent)
	{
		foreach (GameObject g in Indicators)
		{
			g.SetActive(false);
		}
		
		if (percent > 100)
			percent = 100;
		
		// Integer math rounds down: 10 indicators at 45 percent light 10*45/100 = 4. A negative
		// percent lights none.
		int length = Indicators.Length * percent/100;

		for (int i = 0; i < length; i ++)
		{
			Indicators[i].SetActive(true);	
		}
	}
}
