using UnityEngine;
using UnityEngine.UI;

public class AntivirusPickup : MonoBehaviour {

	/// <summary>
	/// Shared by all pickups; becomes 1 once any is touched.
	/// </summary>
	public static int pickup = 0;

	void Start ()
	{
		pickup = 0;
	}

	void OnTriggerEnter (Collider other)
	{
		gameObject.SetActive (false);
		pickup = 1;
	}
}
