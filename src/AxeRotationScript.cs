/*
 * Lets the player drag to rotate the axe shown in the swipe panel. A press on this object's
 * collider starts the drag. While the button is held, each frame's pointer movement in world space
 * turns Swipe.CurrentAxe around the position of Around.
 */
using UnityEngine;

public class AxeRotationScript : MonoBehaviour {
	
	public Camera CurrentCamera;
	private Vector3 MousePosition;
	private SwipeScript Swipe;
	private Quaternion CurrentRotation;
	public GameObject Around;
	private bool Tap;
	
	// Use this for initialization
	void Start () {
	
		Swipe = GameObject.FindGameObjectWithTag("LowerPanel").GetComponent<SwipeScript>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
		
		if(Input.GetMouseButtonDown(0)) //Если мы кликнули
		{
			Vector3 pos = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
			Collider2D[] hitColliders = Physics2D.OverlapPointAll(pos);
			foreach(Collider2D col in hitColliders){
				
				// A drag starts only when the press lands on this object's own collider.
				if(collider2D == col)
				{	
					Tap = true;	
					MousePosition = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
				}
			}
		}
		
		if (Input.GetMouseButton(0) && Tap) {
			
			if(Swipe.CurrentAxe != null)
			{
			
				Vector3 diff = CurrentCamera.ScreenToWorldPoint(Input.mousePosition) - MousePosition;
				
				// A vertical move of 0.1 world units turns the axe 7 degrees about the x axis.
				// Horizontal movement turns it about the down axis.
				Swipe.CurrentAxe.transform.RotateAround(Around.transform.position, Vector3.right, diff.y * 70);
				Swipe.CurrentAxe.transform.RotateAround(Around.transform.position, Vector3.down, diff.x * 70);
			
			}
			
			// The pointer position is sampled again each frame, so diff is the movement since the
			// last frame rather than since the press.
			MousePosition = CurrentCamera.ScreenToWorldPoint(Input.mousePosition);
			
		} else
		{
			if(Tap)
			{	
				Tap = false;	
			}
			
		}
		
	}
}
