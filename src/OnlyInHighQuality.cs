/*
 * Activates the object at start only if User.Shadows is true.
 */
using UnityEngine;

public class OnlyInHighQuality : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.SetActive(User.Shadows);
	}
}
