using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The roadblocks of the police chase: one prefab (a Barrier with a BoxCollider across the road) and
/// the instances made from it, reused once back in the pool.
/// </summary>
public class BarrierPool : MonoBehaviour
{
	public GameObject prefab;

	private List<GameObject> instances = new List<GameObject>();

	public GameObject Spawn()
	{
		GameObject barrier = null;
		foreach (GameObject b in instances)
		{
			if (!b.activeSelf)
			{
				barrier = b;
				break;
			}
		}

		if (barrier == null)
		{
			barrier = Instantiate(prefab);
			barrier.transform.parent = transform;
			instances.Add(barrier);
		}

		barrier.SetActive(true);
		return barrier;
	}

	public void DeSpawn(GameObject barrier)
	{
		barrier.SetActive(false);
	}

	/// <summary>
	/// Moves every instance when the world is recentred.
	/// </summary>
	public void Shift(Vector3 offset)
	{
		foreach (GameObject barrier in instances)
			barrier.transform.position += offset;
	}
}
