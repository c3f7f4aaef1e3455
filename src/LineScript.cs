using UnityEngine;

public class LineScript : MonoBehaviour {
    /// <summary>
    /// Range set in the Inspector; this class never reads it.
    /// </summary>
    public float MinValue;
    public float MaxValue;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
