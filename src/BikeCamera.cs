/*
 * Moves the bike camera in three ways. Set adds speed-scaled jitter, sine shake and a wider field
 * of view to a given local position during normal riding. OnDied is a coroutine that detaches the
 * camera rig and throws it forward and up under growing gravity, bouncing and spinning until it
 * settles, then reattaches it. OnCollisionEnter handles each ground contact in that fall, and on
 * the first one swaps the helmet overlay for the broken one. Restart shows the intact overlay
 * again.
 */
using AssemblyCSharp;
using EZCameraShake;
using System;
using System.Collections;
using UnityEngine;

public class BikeCamera : MonoBehaviour
{
	public ZZPostEffect zzPostEffect;
	private float shakeAngle;
	private Vector3 shakePos;
	private Vector3 shakePosSpeed;
	private Vector3 pos;
	private Vector3 rot;
	private Vector3 vel;
	private float gravity;
	public float maxScreenHorizont = 0.75f;
	public float minScreenHorizont = 0.5f;

	public MeshRenderer screenOverlay
	{
		get
		{
			return GUI2D.Instance.GetHUDHelmet();
		}
	}

	public MeshRenderer screenOverlayBroken
	{
		get
		{
			return GUI2D.Instance.GetHUDHelmetBroken();
		}
	}

	/// <summary>
	/// Acts only when one of the two overlays is showing, so a hidden helmet stays hidden.
	/// </summary>
	public void Restart()
	{
		if (this.screenOverlay != null)
		{
			if (this.screenOverlay.enabled || this.screenOverlayBroken.enabled)
			{
				this.screenOverlay.enabled = true;
				this.screenOverlayBroken.enabled = false;
			}
		}
	}

	/// <summary>
	/// Does nothing in camera mode 1 or after a crash, so OnDied can move the camera without Set
	/// fighting it.
	/// </summary>
	public void Set(Vector3 pos, Vector3 rot, float speed)
	{

		if (User.CameraMode == 1) {
			return;
		}
		if (BikeController.Instance.IsCrashed())
		{
			return;
		}

		this.shakeAngle = (this.shakeAngle + 62.831856f * GameLogic.DeltaTime) % 1.57079637f;
		this.shakeAngle *= 57.29578f;
		// Random jitter grows with speed, e.g. speed 100 moves the camera up to 0.1 * DeltaTime.
		pos += UnityEngine.Random.insideUnitSphere * speed * 0.001f * GameLogic.DeltaTime;
		this.shakePosSpeed.x = this.shakePosSpeed.x + UnityEngine.Random.Range(this.shakePosSpeed.x * 0.5f, -this.shakePosSpeed.x) * GameLogic.DeltaTime;
		this.shakePosSpeed.y = this.shakePosSpeed.y + UnityEngine.Random.Range(this.shakePosSpeed.y * 0.5f, -this.shakePosSpeed.y) * GameLogic.DeltaTime;
		this.shakePosSpeed.z = this.shakePosSpeed.z + UnityEngine.Random.Range(this.shakePosSpeed.z * 0.5f, -this.shakePosSpeed.z) * GameLogic.DeltaTime;
		// Shake amplitude scales with speed / 50; at speed 100 the x and y amplitude is 0.03 and z
		// is 0.05.
		this.shakePos.x = Mathf.Sin(Time.time * (1f + this.shakePosSpeed.x)) * 0.015f * (speed / 50f);
		this.shakePos.y = Mathf.Sin(Time.time * (1f + this.shakePosSpeed.y) + 0.5f) * 0.015f * (speed / 50f);
		this.shakePos.z = Mathf.Sin(Time.time * (1f + this.shakePosSpeed.z) + 2f) * 0.025f * (speed / 50f);
		pos += this.shakePos;
		base.transform.localPosition = pos;
		// Field of view widens with speed, e.g. speed 100 gives 55 + 7 = 62.
		base.GetComponent<Camera>().fieldOfView = 55f + speed * 0.07f;
	}

	public void OnCollided()
	{
	}

	/// <summary>
	/// Called by OnDied with null on each ground contact. It halves the velocity, softens gravity,
	/// lifts the camera to 0.5 and adds a random spin scaled by the remaining speed.
	/// </summary>
	private void OnCollisionEnter(Collision c)
	{
		this.gravity = -3f;
		this.vel *= 0.5f;
		this.pos.y = 0.5f;
		this.rot += new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.4f, 0.4f), UnityEngine.Random.Range(-0.5f, 0.5f));
		this.rot *= UnityEngine.Random.Range(1f, 3.5f) * this.vel.magnitude * 0.03f;
		// The intact overlay is hidden here, so the broken overlay, blur and crash sound happen
		// only on the first contact.
		if (this.screenOverlay != null && this.screenOverlay.enabled)
		{
			this.screenOverlay.enabled = false;
			this.screenOverlayBroken.enabled = true;
			if (ZZPostEffect.instance != null)
            {
                ZZPostEffect.instance.RadialBlur_Intensity = 0.001f;
            }
            SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.Game_Crash_02, 1);
		}
	}

	public IEnumerator OnDied(float speed)
	{
		GameObject tmpParent = new GameObject("TmpCamParent");
		tmpParent.transform.position = base.transform.parent.parent.position;
		tmpParent.transform.rotation = base.transform.parent.parent.rotation;
		tmpParent.transform.localScale = base.transform.parent.parent.localScale;
		// The camera's grandparent is swapped for a temporary object with the same pose, so the
		// rig stops following the bike during the fall.
		Transform originalParent = base.transform.parent.parent;
		base.transform.parent.parent = tmpParent.transform;
		Debug.Log("ONDIED CAMERA - " + Time.realtimeSinceStartup);
		float timeStart = Time.realtimeSinceStartup;
		this.pos = base.transform.position;
		this.rot = new Vector3(UnityEngine.Random.Range(-0.005f, 0.005f), UnityEngine.Random.Range(-0.3f, 0.3f), UnityEngine.Random.Range(-0.5f, 0.5f));
		this.rot *= UnityEngine.Random.Range(1f, 3f);
		speed = Mathf.Min(speed, 90f);
		// Speed is capped at 90, which gives vel = (0, 0.23 - 0.045, 0.5) * 90 = (0, 16.65, 45).
		this.vel = new Vector3(0f, 0.23f - speed * 0.0005f, 0.5f) * speed;
		this.gravity = -10f;
		// Near either side beyond x = ±8.5, the camera is pushed back toward the middle.
		if (this.pos.x < -8.5f)
		{
			this.vel.x = 2f;
		}
		if (this.pos.x > 8.5f)
		{
			this.vel.x = -2f;
		}
		bool isShaked = false;
		// Gravity grows every frame, so the camera always comes down, and each contact halves vel.
		// Starting from |vel| ≈ 47.6, it takes 7 contacts to fall below √0.5 ≈ 0.71.
		while (this.vel.sqrMagnitude > 0.5f)
		{
			this.gravity -= 10f * GameLogic.DeltaTime;
			this.pos += (this.vel + Vector3.up * this.gravity) * GameLogic.DeltaTime;
			if (this.pos.y < 0.5f)
			{
				OnCollisionEnter(null);
				if (!isShaked)
				{
					isShaked = true;
					// Only the first contact shakes the camera, with a strength of |vel| / 30
					// clamped to 0..1.
					CameraShaker.Instance.PlayShake(CameraShaker.eShakeType.FallHit, Mathf.Clamp01(this.vel.magnitude / 30f));
				}
			}
			if (this.pos.y < 0.3f)
			{
				this.pos.y = 0.3f;
			}
			base.transform.position = this.pos;
			// Eases toward the current rotation turned by rot, so the camera keeps spinning at a
			// rate set by rot.
			base.transform.rotation = Quaternion.Lerp(base.transform.rotation, Quaternion.Euler(this.rot) * base.transform.rotation, GameLogic.DeltaTime * 20f);
			float fov = 30f + this.vel.magnitude * 0.7f;
			base.GetComponent<Camera>().fieldOfView = Mathf.Lerp(base.GetComponent<Camera>().fieldOfView, fov, GameLogic.DeltaTime * 10f);
			float camAng = base.transform.rotation.x;
			if (zzPostEffect != null)
			{
				zzPostEffect.RadialBlur_CenterY = 0.75f + (camAng / 13f) * 34f;
			}
			// After rotating, the camera is lifted so its world y is never below zero.
			float minY = base.transform.position.y;
			if (minY < 0f)
			{
				base.transform.Translate(0f, -minY, 0f, Space.World);
			}
			yield return 0;
		}
		if (User.GameMode == eGameMode.Multiplayer)
		{
			// In multiplayer, the total delay is padded to 3 s from the start of the fall; a
			// longer fall gives a negative wait, which adds no delay.
			yield return new WaitForSeconds(3f - (Time.realtimeSinceStartup - timeStart));
		}
		else
		{
			yield return new WaitForSeconds(0.35f);
		}
		// Restores the original parent before destroying the temporary one, so the camera is not
		// destroyed with it.
		base.transform.parent.parent = originalParent;
		UnityEngine.Object.Destroy(tmpParent);
		yield break;
	}
}
