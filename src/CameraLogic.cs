/*
 * Drives the main camera in one of several eType modes. Follow modes ease toward an offset from
 * the bike, fixed modes hold a set pose or look at the bike, and weapon mode leaves the camera
 * alone. Each Update reads the bike's position and speed, then updates radial blur, position,
 * rotation and field of view in that order. SetFixed, ResetFixed and OnRevive switch modes. Awake
 * publishes Instance and disables the component when User.CameraMode is 0.
 */
using EZCameraShake;
using UnityEngine;

public class CameraLogic : MonoBehaviour
{
	public static CameraLogic Instance;
	private Vector3 origiPos = Vector3.zero;
	private Quaternion origiRot = Quaternion.identity;
	public Vector3 vhcCamOffset = new Vector3(0f, 5.3f, -9f);
	public Vector3 vhcCamAngle = new Vector3(18f, 0f, 0f);
	public Vector3 vhcCamAngleWhenStopped = new Vector3(15f, 0f, 0f);
	private CameraLogic.eType type;
	private Vector3 pos = Vector3.zero;
	private Vector3 angles = Vector3.zero;
	private Transform tr;
	private float speed;
	private float fov = 40f;
	private float randomDirForce = 1f;
	private Vector3 randomDir;
	private Vector3 randomDirNeed;
	private float randomPosUpdateTime;
	private float randomZMove;
	private float randomZMoveUpdateTime;
	private float explosionForce = 0.003f;
	private Vector3 explosionDir;
	/// <summary>
	/// Extra backward z offset; it decays by 0.2 per second and also slows the z catch-up in
	/// MoveToPos.
	/// </summary>
	private float vhcSlowDown;
	private float beastChangeTime;
	private float shiftingForce;
	private float shiftingTime;
	private float shiftingDir;
	private Vector3 vhcCamOffsetGameOver;
	private float vhcCamZGameOver;
	private float maxHeight = 100f;
	private float minHeight;
	private ZZPostEffect postEffect;
	private float randomZRot;
	private float randomZRotNeed;
	private float randomZRotTime;
	private Animation animComp;
	private Vector3 fixedPos;
	private Vector3 fixedAngle;
	private float fixedFov;
	/// <summary>
	/// Time since ResetFixed; MoveToPos uses it to fade following back in over 2 s.
	/// </summary>
	private float timeFixedChangedToFollow;
	private Vector3 tPos;
	private Vector3 posNeed;
	private Vector3 camRelativePos;
	private float fovNeed;
	private float inAirFovChange;

	public void OnRevive()
	{
		this.type = CameraLogic.eType.follow;
	}

	/// <summary>
	/// The clamp is applied only in follow and follow_beast modes.
	/// </summary>
	public void SetHeightClamp(float min = 0f, float max = 100f)
	{
		this.minHeight = min;
		this.maxHeight = max;
	}

	/// <summary>
	/// Negative directions are ignored; otherwise the stored direction is the negated input.
	/// </summary>
	private void OnShifting(int dir)
	{
		if (dir < 0)
		{
			return;
		}
		this.shiftingDir = -dir;
		this.shiftingTime = Time.time;
	}

	/// <summary>
	/// With instant, the pose and field of view snap at once; otherwise the per-frame easing
	/// carries the camera there.
	/// </summary>
	public void SetFixed(CameraLogic.eType t, Vector3 p, Vector3 a, float f, bool instant = true)
	{
		this.type = t;
		this.fixedPos = p;
		this.fixedAngle = a;
		this.fixedFov = f;
		if (instant)
		{
			this.pos = p;
			this.angles = a;
			this.fov = f;
			this.tr.position = this.pos;
			this.tr.eulerAngles = this.angles;
			if (Camera.main != null)
			{
				Camera.main.fieldOfView = this.fov;
			}
		}
		if (this.postEffect != null)
		{
			this.postEffect.SetRadialBlurIntensity(0f);
		}
	}

	public void ResetFixed()
	{
		this.type = CameraLogic.eType.follow;
		this.timeFixedChangedToFollow = 0f;
	}

	private void Awake()
	{
		if (User.CameraMode == 0)
		{
			base.enabled = false;
		}
		CameraLogic.Instance = this;
		this.tr = base.transform;
		this.animComp = Camera.main.GetComponent<Animation>();
		this.postEffect = Camera.main.GetComponent<ZZPostEffect>();
		this.origiPos = this.tr.position;
		// The starting pose is kept for ResetAfterStory.
		this.origiRot = this.tr.rotation;
	}

	private void UpdateRadialBlur()
	{
		if (this.type == CameraLogic.eType.weapon)
		{
			return;
		}
		if (BikeController.Instance == null)
		{
			return;
		}
		if (this.vhcSlowDown > 0f)
		{
			this.vhcSlowDown = Mathf.Max(this.vhcSlowDown - Time.deltaTime * 0.2f, 0f);
		}
		if (this.type == CameraLogic.eType.follow || this.type == CameraLogic.eType.follow_beast || this.type == CameraLogic.eType.follow_fix || this.type == CameraLogic.eType.follow_gameover)
		{
			if (this.postEffect != null)
			{
				// Blur is 0 up to speed 20 and reaches full at 50, e.g. speed 35 gives 0.5. Its
				// center is placed 200 units ahead of the bike on z.
				this.postEffect.SetRadialBlurIntensity(Mathf.Clamp01((this.speed - 20f) / 30f));
				this.postEffect.SetRadialBlurCenter(Vector3.forward * (this.tPos.z + 200f));
			}
		}
		else if (this.postEffect != null)
		{
			this.postEffect.SetRadialBlurIntensity(0f);
		}

	}

	private void Update()
	{
		this.UpdateRadialBlur();
		if (this.type == CameraLogic.eType.weapon)
		{
			return;
		}
		if (BikeController.Instance == null)
		{
			return;
		}
		this.tPos = BikeController.Instance.transform.position;
		this.speed = BikeController.Instance.currentSpeed;
		this.posNeed = Vector3.zero;
		if (this.type != CameraLogic.eType.weapon)
		{
			this.UpdatePosition();
			this.UpdateRotation();
		}
		this.UpdateFov();
	}

	private void UpdatePosition()
	{
		if (this.type == CameraLogic.eType.follow_gameover)
		{
			this.camRelativePos = this.vhcCamOffsetGameOver;
			this.posNeed.x = this.camRelativePos.x + this.tPos.x;
			this.posNeed.y = this.camRelativePos.y + this.tPos.y;
			this.posNeed.z = this.camRelativePos.z + this.tPos.z;
		}
		else if (this.type == CameraLogic.eType.fix || this.type == CameraLogic.eType.fix_followlook)
		{
			this.posNeed = this.fixedPos;
		}
		else
		{
			this.camRelativePos = this.vhcCamOffset;
			// The camera follows only 75% of the bike's sideways offset, e.g. a bike at x = 4
			// gives a target x of 3.
			this.posNeed.x = this.tPos.x * 0.75f;
			if (this.type == CameraLogic.eType.follow_beast)
			{
				this.posNeed.y = 4f + this.tPos.y;
				this.posNeed.z = this.camRelativePos.z * 0.55f + this.tPos.z + (this.fov - 30f) * 0.05f;
			}
			else if (this.type == CameraLogic.eType.follow_fix)
			{
				this.posNeed.x = this.fixedPos.x + this.tPos.x;
				this.posNeed.y = this.fixedPos.y + this.tPos.y;
				this.posNeed.z = this.fixedPos.z + this.tPos.z;
			}
			else
			{
				this.posNeed.y = this.camRelativePos.y + this.tPos.y;
				// A wider field of view moves the target forward, e.g. fov 40 adds 0.5.
				this.posNeed.z = this.camRelativePos.z + this.tPos.z + (this.fov - 30f) * 0.05f;
			}
		}
		if (this.vhcSlowDown > 0f)
		{
			this.posNeed.z = this.posNeed.z + this.vhcSlowDown;
		}
		if (this.type == CameraLogic.eType.follow || this.type == CameraLogic.eType.follow_beast)
		{
			this.posNeed.y = Mathf.Clamp(this.posNeed.y, this.minHeight, this.maxHeight);
		}
		if (this.type == CameraLogic.eType.follow_gameover)
		{
			this.posNeed.x = Mathf.Clamp(this.posNeed.x, -5f, 5f);
		}
		// The target never drops below 0.15, whatever the mode or clamp.
		this.posNeed.y = Mathf.Max(this.posNeed.y, 0.15f);
		// Catch-up rate grows with speed, e.g. speed 60 gives 6; game-over mode uses a slow 1.
		this.MoveToPos((this.type != CameraLogic.eType.follow_gameover) ? (3f + this.speed * 0.05f) : 1f);
		if (this.type != CameraLogic.eType.fix && this.shiftingForce > 0f)
		{
			this.pos.z += this.shiftingForce * this.shiftingDir * Time.deltaTime * 10f;
		}
		this.pos.y = Mathf.Max(this.pos.y, 0.15f);
		// In plain follow mode z is locked to the bike at the set offset every frame, so the eased z
		// above is not kept there.
		if (this.type == CameraLogic.eType.follow)
			this.pos.z = this.vhcCamOffset.z + BikeController.Instance.transform.position.z;
		this.tr.position = this.pos;
	}
	/// <summary>
	/// Each axis closes a fraction of its gap per frame: deltaTime * followBlend * speed * gain.
	/// With dt 0.016, blend 1, speed 6 and a saturated gainX of 2.3, x closes about 22% of its gap
	/// per frame.
	/// </summary>
	private void MoveToPos(float speed)
	{
		// The gains grow for 0.8 s after beastChangeTime and saturate at x 2.3, y 1.0 and z 1.0 (z
		// saturates after 0.6 s).
		float gainX = 1.5f + Mathf.Min(Time.time - this.beastChangeTime, 0.8f);
		float gainY = 0.2f + Mathf.Min(Time.time - this.beastChangeTime, 0.8f);
		float gainZ = 0.7f + Mathf.Min((Time.time - this.beastChangeTime) * 0.5f, 0.3f);
		this.timeFixedChangedToFollow += Time.deltaTime;
		// Following ramps from 0 to full over 2 s after ResetFixed, e.g. 1 s later it is at half
		// strength.
		float followBlend = Mathf.Clamp01(this.timeFixedChangedToFollow * 0.5f);
		this.pos.x += (this.posNeed.x - this.pos.x) * Time.deltaTime * followBlend * speed * gainX;
		this.pos.y += (this.posNeed.y - this.pos.y) * Time.deltaTime * followBlend * speed * gainY;
		// While vhcSlowDown is above 0, the z gain drops from 7 toward 1.6, so the camera lags
		// further behind.
		this.pos.z += (this.posNeed.z - this.pos.z) * Time.deltaTime * followBlend * speed * Mathf.Lerp(7f, 1.6f, this.vhcSlowDown) * gainZ;
	}

	private void UpdateRotation()
	{
		Vector3 targetAngles = Vector3.zero;
		if (this.type == CameraLogic.eType.follow_gameover)
		{
			// Game over aims from the target position, not the current one, so the view settles
			// once the camera arrives.
			targetAngles = Quaternion.LookRotation(BikeController.Instance.transform.position - this.posNeed).eulerAngles;
			targetAngles.z = this.vhcCamZGameOver;
		}
		else if (this.type == CameraLogic.eType.fix || this.type == CameraLogic.eType.follow_fix)
		{
			targetAngles = this.fixedAngle;
		}
		else if (this.type == CameraLogic.eType.fix_followlook)
		{
			targetAngles = Quaternion.LookRotation(this.tPos - this.fixedPos).eulerAngles;
		}
		else
		{
			// Pitch blends from the stopped angle to the moving angle by speed / 40, e.g. speed 20
			// gives 16.5 with the defaults.
			targetAngles = Vector3.Lerp(this.vhcCamAngleWhenStopped, this.vhcCamAngle, Mathf.Clamp01(this.speed / 40f));
		}
		this.angles = Quaternion.Slerp(Quaternion.Euler(this.angles), Quaternion.Euler(targetAngles), Time.deltaTime * 2f).eulerAngles;
		this.tr.eulerAngles = this.angles;
	}

	private void UpdateFov()
	{
		if (this.type == CameraLogic.eType.fix || this.type == CameraLogic.eType.follow_fix || this.type == CameraLogic.eType.fix_followlook)
		{
			this.fovNeed = this.fixedFov;
		}
		else
		{
			// Field of view goes from 30 at rest to 40 at speed 50 and holds 40 above that, since
			// Lerp clamps; e.g. speed 25 gives 35.
			this.fovNeed = Mathf.Lerp(30f, 40f, this.speed / 50f);
			this.inAirFovChange = 0f;
		}
		// Eases about twice the gap per second, so mode changes do not jump.
		this.fov += (this.fovNeed - this.fov) * Time.deltaTime * 2f;
		if (Camera.main != null)
		{
			Camera.main.fieldOfView = this.fov;
		}
	}

	/// <summary>
	/// follow, follow_beast and follow_gameover track the bike; fix and fix_followlook stay in
	/// place; follow_fix offsets from the bike with a fixed angle; weapon freezes updates.
	/// </summary>
	public enum eType
	{
		follow,
		follow_beast,
		follow_gameover,
		fix,
		fix_followlook,
		follow_fix,
		weapon
	}

    /// <summary>
    /// Returns to follow mode and restores the pose captured in Awake.
    /// </summary>
    public void ResetAfterStory()
    {
        this.ResetFixed();
        this.postEffect.Enable_SimpleOverlay = false;
        this.tr.position = origiPos;
        this.tr.localRotation = origiRot;
    }
}
