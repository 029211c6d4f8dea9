/*
 * Prepares one bike prefab for the current scene and turns player input into tilt. Awake shows the
 * plain model in scene index 1, or else the cockpit or third-person rig picked by User.CameraMode
 * (0 or 1). It passes that rig the steering limits and reapplies the saved colour. SetTurning then
 * rotates the pivot and main camera itself, or forwards the input to the third-person model.
 */
using UnityEngine;

public class Bike : MonoBehaviour
{
	public eBike bikeType;
	public float maxWheelAngle = 10;
	public float cameraMaxX = 0.35f;
	public float cameraWheelyY = 0.32f;
	public float cameraWheelyZ;

	[Header("Animation Datas")]
	//Transform Datas
	public Vector3 camStartPosition;
	public Vector3 camStartRotation;
	public Vector3 maxBikeAngles;
	public Transform pivot;
	public Transform camDummy;

	public Material[] materials;
	public GameObject flashLight;

	[Space(20)]
	public Transform model;
	public ICockPit cockpit;
	public TPSModel tps;

	public AudioSource engineSound;
	public Vector2[] Pitches;
	[Header("Sound Datas")]
	public float transmissionDelay = 1.0f;
	public float snapshotTransitionTime = 0.3f;
	public float transmissionPitchDecrease = 0.2f;

	public int starterColor;

	public void SetColor(int index)
	{
		// The key is the enum name followed by "color", so each bike type keeps its own choice.
		// The index must lie inside BikeDatas.bikeColors. The colour is written into the shared
		// material assets, so every renderer using them changes.
		PlayerPrefs.SetInt(bikeType + "color", index);
		foreach (Material mat in materials) {
			mat.color = BikeDatas.bikeColors [index];
		}
	}

	public void ChangeToDiffuse()
	{
		MeshRenderer[] renderers = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer renderer in renderers) {
			renderer.sharedMaterial.shader = Shader.Find ("Mobile/Diffuse");
		}
	}

	public int GetColor()
	{
		return PlayerPrefs.GetInt(bikeType + "color", starterColor);
	}

	void Awake()
	{

		// Scene index 1 gets the static model only. Other scenes hide it and enable the rig that
		// matches the camera mode; a mode other than 0 or 1 enables neither.
		if (Application.loadedLevel == 1) {
			if (model != null) {
				model.gameObject.SetActive (true);
			}
			if (cockpit != null) {
				cockpit.gameObject.SetActive (false);
			}
			if (tps != null) {
				tps.gameObject.SetActive (false);
			}
		} else {
			if (model != null) {
				model.gameObject.SetActive (false);
			}
			if (cockpit != null) {
				cockpit.gameObject.SetActive (User.CameraMode == 0);
			}
			if (tps != null) {
				tps.gameObject.SetActive (User.CameraMode == 1);
			}
		}

		if (cockpit != null) {
			cockpit.maxWheelTurn = maxWheelAngle;
		}
		if (tps != null) {
			tps.maxWheelTurn = maxWheelAngle;
			tps.maxBikeAngles = maxBikeAngles;
		}
		SetColor (GetColor ());
	}

	void Start()
	{
		if (flashLight != null && RoadGenerator.Instance != null) {
			flashLight.SetActive (RoadGenerator.Instance.levelData.NeedFlashLight);
		} else if (flashLight != null) {
			flashLight.SetActive (false);
		}
	}

	//Turning made from -1 to 1 value (left : -1, center : 0, right : 1) and wheely from value (0 - 1) 0 to 1 respectively for normal, fully wheely
	public void SetTurning(float turn, float wheely)
	{
		if (User.CameraMode == 0) {

			// In cockpit mode the pivot tilts by turn and wheely, while the camera turns the
			// opposite way at half strength (0.8 for wheely). With maxBikeAngles.y 20 and turn 1,
			// the pivot yaws 20 and the camera -10.
			Vector3 angles = pivot.localEulerAngles;
			angles.y = maxBikeAngles.y * turn;
			angles.z = maxBikeAngles.z * -turn;
			angles.x = maxBikeAngles.x * wheely;
			pivot.localEulerAngles = angles;

			Vector3 camAngles = Camera.main.transform.localEulerAngles;
			camAngles.y = maxBikeAngles.y * -turn * 0.5f;
			camAngles.z = maxBikeAngles.z * turn * 0.5f;
			camAngles.x = camStartRotation.x + maxBikeAngles.x * -wheely * 0.8f;
			Camera.main.transform.localEulerAngles = camAngles;

			cockpit.SetWheel(turn);
		}

		if (User.CameraMode == 1 && tps != null) {
			tps.SetTurning (turn, wheely);
		}
	}
}
