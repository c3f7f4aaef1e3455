using UnityEngine;

/// <summary>
/// Sits on the root of each axe prefab. Model is the axe itself (AxeScript, Animator, Destroing);
/// its parent is the holder that AxeScript moves. Button is the axe's button prefab for the shop
/// strip.
/// </summary>
public class MainAxeScript : MonoBehaviour {

	public GameObject Model;
	public GameObject Button;
}
