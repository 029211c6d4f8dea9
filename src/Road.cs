/*
 * Marks a road piece and stores its length, 100 units by default.
 */
using UnityEngine;

public class Road : MonoBehaviour {

	public float length = 100;
}
