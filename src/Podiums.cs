/*
 * Exposes itself globally and shows one of two podium objects, hiding the other.
 */
using UnityEngine;

public class Podiums : MonoBehaviour {

	public GameObject[] podiums;
	public static Podiums Instance;

	public void Awake()
	{
		Instance = this;
	}

	public void SetHigh(bool high)
	{
		podiums[0].SetActive(high);
		podiums[1].SetActive(!high);
	}
}
