using UnityEngine;

/// <summary>
/// The parts of one leaderboard row; Cup is only set on the rows that show a cup.
/// </summary>
public class NameLine : MonoBehaviour {

	public GameObject Name;
	public GameObject Score;
	public GameObject Cup;
}
