/*
 * Holds the app's shared touch state and a few static helpers: inclusive rectangle hit tests
 * against a centre and size, a sprite hit test built on them, and a bounded random number. An
 * owner calls TouchProcessing once per frame and then reads the tap flags and TouchPosition;
 * ResetTouch clears the flags between uses.
 */
using UnityEngine;

public class Stuff
{
    public bool TapTrigger;
    public bool TapBegin;
    public bool TapEnd;
    public bool OnObject;
    public Vector3 TouchPosition;
	/// <summary>
	/// Tests the box centred on Center with full extents Size; edges count as inside and z is
	/// ignored.
	/// </summary>
	public static bool  PointInRect(Vector3 Point, Vector3 Center, Vector3 Size)
	{
		if ((Point.x>=Center.x-Size.x/2)&&(Point.x<=Center.x+Size.x/2)&&(Point.y>=Center.y-Size.y/2)&&(Point.y<=Center.y+Size.y/2))
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns 0..MaxValue, strongly biased to 0. Example MaxValue=2: M=3, each Range gives 0..5,
	/// the halved sum minus 3 spans -3..2, and every non-positive result folds to 0 (30 of 36 sum
	/// outcomes).
	/// </summary>
	public static int MyRand(int MaxValue)
	{
		MaxValue+=1;
		int result=(Random.Range(0,MaxValue*2)+Random.Range(0,MaxValue*2))/2-MaxValue;
		if (result>0)
			return result;
		else
			return 0;
	}
	
	public static bool PointInObject(Vector3 Point, GameObject Obj, bool CheckScale=false)
	{
		// Uses the sprite's unscaled size around the transform position; localScale is applied
		// only when CheckScale is set.
		Vector3 BoundVector=Obj.GetComponent<SpriteRenderer>().sprite.bounds.size;
		if (CheckScale)
		{
			BoundVector.x*=Obj.transform.localScale.x;
			BoundVector.y*=Obj.transform.localScale.y;
		}
		return PointInRect(Point,Obj.transform.position,BoundVector);
	}
	
	public void ResetTouch()
	{
		TapTrigger=false;
		TapBegin=false;
		TapEnd=false;
		OnObject=false;
	}
	
	/// <summary>
	/// TapTrigger is true for only the call where a press starts, TapBegin stays true while held,
	/// and TapEnd stays true from release until the next press. On platforms outside both branches
	/// only TapTrigger changes.
	/// </summary>
	public void TouchProcessing(bool ResetOnObject=true)
	{
		TapTrigger=false;
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.MetroPlayerX64 ||
            Application.platform == RuntimePlatform.WP8Player)
        {
			// Nothing here sets OnObject; this only clears it while nothing is pressed, unless the
			// caller passes false.
			if ((!Input.GetMouseButton(0))&&(ResetOnObject))
				OnObject=false;
			TouchPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

			if (!TapBegin)
			{
				if (Input.GetMouseButton(0))
				{
					TapBegin=true;
					TapEnd=false;
					TapTrigger=true;
				}
			}
			else
			{
				if (!Input.GetMouseButton(0))
				{
					TapBegin=false;
					TapEnd=true;
				}
			}
			// Pins the point to a fixed depth so callers get a consistent z.
			TouchPosition.z=-5f;
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			int activeTouches=0;
			foreach (Touch touch in Input.touches)
			{
				if ((touch.phase!=TouchPhase.Ended)&&(touch.phase!=TouchPhase.Canceled))
				{
					activeTouches++;
					
					// With several fingers down, the last active touch in the list wins.
					TouchPosition = Camera.main.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y, 0));
				}
			}
			if ((activeTouches==0)&&(ResetOnObject))
				OnObject=false;
			if (!TapBegin)
			{
				if (activeTouches!=0)
				{
					TapBegin=true;
					TapEnd=false;
					TapTrigger=true;
				}
			}
			else
			{
				if (activeTouches==0)
				{
					TapBegin=false;
					TapEnd=true;
				}
			}
			TouchPosition.z=-5f;
		}
	}
}
