/*
 * Holds a 2D position and a 3D rotation together as one value.
 */
using UnityEngine;

public class BikePosition
{
	public Vector2 pos;
	public Vector3 rot;

	public BikePosition(Vector2 _pos, Vector3 _rotation)
	{
		this.pos = _pos;
		this.rot = _rotation;
	}
}
