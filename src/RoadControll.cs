/*
 * Exposes a static Instance whose Direction setter writes the vector to the global shader property
 * _QOffset.
 */
using UnityEngine;

public class RoadControll : MonoBehaviour {

	public static RoadControll Instance;
	
	private Vector4 dir;
	private int propId;

	public Vector4 Direction
	{
		get
		{
			return dir;
		}
		set
		{
			dir = value;
			SetDirection(dir);
		}
	}

	// Use this for initialization
	void Awake () {
		Instance = this;

		propId = Shader.PropertyToID("_QOffset");
		Direction = new Vector4(0.0f,0.0f,0.0f,0.0f);
	}

	/// <summary>
	/// Zeroes only the shader value, so Direction keeps returning the last vector assigned to it.
	/// </summary>
	public void ResetDirection () {
		SetDirection(new Vector4(0.0f,0.0f,0.0f,0.0f));
	}
	
	private void SetDirection(Vector4 dir){
		Shader.SetGlobalVector(propId, dir);
	}
	
}
