using UnityEngine;

/// <summary>
/// Inspector values only; this component has no behaviour of its own.
/// </summary>
public class TimerSettings : MonoBehaviour {
	public float DefaultTime;
	public float StartAlertTime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
