using UnityEngine;
using UnityEngine.UI;

public class AntivirusPickup : MonoBehaviour {

	/// <summary>
	/// Shared by all pickups; becomes 1 once the player touches any.
	/// </summary>
	public static int pickup = 0;

	void Start ()
	{
		pickup = 0;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag != "Player")
			return;
		gameObject.SetActive (false);
		pickup = 1;
	}
}
