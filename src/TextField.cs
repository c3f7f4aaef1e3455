/*
 * Draws an editable immediate-mode GUI text box over this object's renderer. Start measures the
 * renderer bounds in screen pixels once, and OnGUI then draws a transparent box of that size each
 * GUI pass, storing what is typed in stringToEdit.
 */
using UnityEngine;

public class TextField : MonoBehaviour
{
    public string stringToEdit;
    Vector3 Size;
	Vector3 Point;
	Vector3 Point2;
	
    public Font TextExample;
	
	public float scale=0.95f;
	public Camera CurrentCamera;
	
    void OnGUI()
    {  
        GUI.skin.textField.font=TextExample;
        GUI.skin.textField.fontSize=32;
        GUI.backgroundColor = new Color(0, 0, 0, 0);
        // GUI y runs down from the top, so the top edge is Screen.height minus the bottom-left
        // screen y minus the height. Example: height 800, Point.y 100, Size.y 50 gives 650. The
        // box is centred on the screen, not on the object, and input is capped at 20 characters.
        stringToEdit = GUI.TextField(new Rect(Screen.width/2 - Size.x/2, Screen.height - Point.y-Size.y, Size.x, Size.y), stringToEdit, 20);
    }
	
	void Start () {	
		Point=CurrentCamera.WorldToScreenPoint(new Vector3(renderer.bounds.min.x,renderer.bounds.min.y,0));
		Point2=CurrentCamera.WorldToScreenPoint(new Vector3(renderer.bounds.max.x,renderer.bounds.max.y,0));
		// Shrinks the measured bounds, by 0.95 by default, so the box fits inside the sprite.
		Size.x = (Point2.x-Point.x)*scale;
		Size.y = (Point2.y-Point.y)*scale;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
