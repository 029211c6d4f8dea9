/*
 * Spins the object by speedX/Y/Z degrees per second, starting from a randomized orientation.
 */
using System;
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
	private Transform tr;
	public float speedX;
	public float speedY;
	public float speedZ = 5f;

	private void Awake()
	{
		this.tr = base.transform;
		// Each start angle is the axis speed times a random 0–360, so an axis with zero speed
		// keeps its orientation.
		this.tr.Rotate(this.speedX * UnityEngine.Random.Range(0f, 360f), this.speedY * UnityEngine.Random.Range(0f, 360f), this.speedZ * UnityEngine.Random.Range(0f, 360f));
	}

	private void Update()
	{
		this.tr.Rotate(this.speedX * Time.deltaTime, this.speedY * Time.deltaTime, this.speedZ * Time.deltaTime);
	}
}
