/*
 * Destroys its GameObject once the attached ParticleSystem's duration has elapsed, using Start as
 * a coroutine.
 */
using System;
using System.Collections;
using UnityEngine;

public class AutoDestructParticleSystem : MonoBehaviour
{
	public IEnumerator Start()
	{
		yield return new WaitForSeconds(this.GetComponent<ParticleSystem>().duration);
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}
}
