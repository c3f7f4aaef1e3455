/*
 * Forwards a press on this dot to the swipe dialog, passing DotIndex.
 */
using UnityEngine;

public class DotScript : Button
{
    public int DotIndex;
    public override void Callback()
    {
        GameObject.FindGameObjectWithTag("SwipeDialog").GetComponent<CommonSwipeDialogScript>().MessageFromDot(DotIndex);
    }
}
