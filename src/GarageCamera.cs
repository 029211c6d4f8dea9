/*
 * Runs an orbit camera rig in which this transform is the pivot and the child camera sits at the
 * current distance along the pivot's local -z. Each frame, Update auto-spins the rig in free mode,
 * eases any pending transition toward a preset pose, applies drag rotation with inertia, and
 * smooths the zoom distance. SetFreeCam switches between free orbit and a fixed pose, and it
 * remembers the yaw so that it can return to it later.
 */
using UnityEngine;

public class GarageCamera : MonoBehaviour {

    public Camera cam;

    private float _screenHeight = 768; // 画面の高さ（ピクセル数）
    private float _screenHeightMinus = 100; // カメラ操作に影響を与えないディード幅（ピクセル数）

    private float targetPos;
    private Quaternion sourceRot;
    private Quaternion targetRot;

    private Quaternion sourceCamRot;
    private Quaternion targetCamRot;
    /// <summary>
    /// Starts true, so the SetFreeCam(true, ...) call in Init returns at once and no transition
    /// starts.
    /// </summary>
    private bool isFreeCam = true;
    private bool isDown = false;
    private Vector3 dragStart;
    private float dragVelX;
    private float dragVelY;

    private float lastYrotate;

    private float rotPercent = 0;

    public bool Rotate = true;

    Vector3 rotationCenter = Vector3.zero; // カメラ回転時の中心位置

    float current_CamDistance = 12.0f; // 現在のカメラとクルマの距離
    public float target_CamDistance = 12.0f; // 指定したカメラとクルマの距離
    float fixRotateSpeed = 10.0f;
    Vector3 currentRot = Vector3.zero;

    /// <summary>
    /// True while no eased pose transition is running.
    /// </summary>
    bool stopRot = true;

    /// <summary>
    /// The x, y and z of rigPose are Euler angles for the pivot, and w is stored in targetPos. A
    /// zero rigPose changes the mode without setting a new target pose.
    /// </summary>
    public void SetFreeCam(bool free, Vector4 rigPose, Vector3 childCamRot)
    {
        // Asking for free mode while already in free mode does nothing.
        if (isFreeCam && free)
            return;


        // On leaving free mode, the current yaw is saved so that returning to free mode restores
        // it instead of taking rigPose.y.
        if (isFreeCam && !free)
            lastYrotate = transform.localEulerAngles.y;

		isFreeCam = free;
        
        if (rigPose != Vector4.zero)
        {
            targetPos = rigPose.w;

            sourceRot = transform.rotation;
            sourceCamRot = cam.transform.localRotation;

            targetRot = Quaternion.Euler(rigPose.x, free ? lastYrotate : rigPose.y, rigPose.z);
            targetCamRot = Quaternion.Euler(childCamRot.x, childCamRot.y, childCamRot.z);

            rotPercent = 0;
        }

        stopRot = false;
    }

    void Start()
    {
        Init();
    }

    void Update()
    {
        // カメラを回転
        if (isFreeCam)
            RotateUpdate();

        // 位置と回転を決められた値に戻す //
        FixPosUpdate();

        RotateInputUpdate();

        // ズーム
        current_CamDistance = Mathf.Lerp(current_CamDistance, target_CamDistance, Time.deltaTime * 3.0f);

        if (isFreeCam)
            targetPos = - current_CamDistance;

        // The camera is placed here every frame, so the -3 set in Init lasts only until the first
        // Update.
        cam.transform.localPosition = new Vector3(0.0f, 0.0f, -current_CamDistance);
    }

    void Init()
    {
        transform.eulerAngles = new Vector3(5.0f, 245.0f, 0.0f);
        cam.transform.localEulerAngles = Vector3.zero;
        cam.transform.localPosition = new Vector3(0.0f, 0.0f, -3.0f);

        // The screen height is read once, so the input band in IsValidInputPosition does not
        // follow later resizes.
        _screenHeight = Screen.height;

        SetFreeCam(true, Vector4.zero, Vector3.zero);
    }

    void FixPosUpdate()
    {
        if (!stopRot)
        {
            // The progress variable reaches 1 in about 0.77 s. The sine curve eases out, so a
            // progress of 0.5 gives sin(π/4) ≈ 0.707 of the way.
            rotPercent += Time.deltaTime * 1.3f;

            transform.rotation = Quaternion.Slerp(sourceRot, targetRot, Mathf.Sin(rotPercent * Mathf.PI * 0.5f));
            cam.transform.localRotation = Quaternion.Slerp(sourceCamRot, targetCamRot, Mathf.Sin(rotPercent * Mathf.PI * 0.5f));

            // Once progress passes 0.99, both rotations snap exactly to their targets so no small
            // residue remains.
            if (rotPercent > 0.99f)
            {
                stopRot = true;

                transform.rotation = targetRot;
                cam.transform.localRotation = targetCamRot;
            }
               
        }
    }

    bool IsValidInputPosition()
    {
        // A press counts only inside a vertical band that excludes 100 px at the top and at the
        // bottom. For a height of 768, that band is y strictly between 100 and 668.
        return _screenHeightMinus < Input.mousePosition.y && _screenHeight - _screenHeightMinus > Input.mousePosition.y;
    }

    // カメラを回転
    void RotateInputUpdate()
    {
        if (!isFreeCam)
            return;

        if (Input.GetMouseButtonDown(0))
        { 
            if (IsValidInputPosition())
            {
                // touch x position
                if (Input.mousePosition.x < Screen.width)
                {
                    isDown = true;
                    dragStart = Input.mousePosition;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
			isDown = false;

		// When Rotate is false, button down and up are still tracked, but neither drag nor inertia
		// moves the rig.
		if (!Rotate) return;

        if (isDown)
        {
            // This is the movement since the last frame. It is normalised by screen size, then
            // scaled and clamped, so a drag of 1% of the width gives 40 degrees per second of yaw.
            Vector3 vel = dragStart - Input.mousePosition;

            // normalize x y
            vel.x /= Screen.width;
            vel.y /= Screen.height;

            dragVelX = Mathf.Clamp(vel.x * 4000, -200, 200);
            dragVelY = Mathf.Clamp(vel.y * 2500, -150, 150);

            // Resetting the start point each frame keeps the velocity per frame instead of
            // measuring from where the press began.
            dragStart = Input.mousePosition;

            transform.RotateAround(rotationCenter, Vector3.down, dragVelX * Time.deltaTime);

            // Pitch is applied only if the resulting local x angle stays strictly between 5 and 13
            // degrees. Because Euler angles read from 0 to 360, any upward tilt below 0 reads near
            // 355 and is blocked.
            if (transform.localEulerAngles.x + dragVelY * Time.deltaTime > 5.0f)
                if (transform.localEulerAngles.x + dragVelY * Time.deltaTime < 13.0f)
                    transform.RotateAround(rotationCenter, transform.rotation * Vector3.right, dragVelY * Time.deltaTime);
        }
        else
        {
            // Inertia decays both velocities by a factor of (1 − 5·dt), about 0.917 per frame at
            // 60 fps, and never lets them cross zero. Vertical inertia is applied only while the
            // horizontal velocity is still non-zero.
            if (dragVelX != 0)
            {
                if (dragVelX > 0)
                    dragVelX = Mathf.Max(dragVelX * (1 - Time.deltaTime * 5.0f), 0);
                else
                    dragVelX = Mathf.Min(dragVelX * (1 - Time.deltaTime * 5.0f), 0);

                if (dragVelY > 0)
                    dragVelY = Mathf.Max(dragVelY * (1 - Time.deltaTime * 5.0f), 0);
                else
                    dragVelY = Mathf.Min(dragVelY * (1 - Time.deltaTime * 5.0f), 0);

                transform.RotateAround(rotationCenter, Vector3.down, dragVelX * Time.deltaTime);

                if (transform.localEulerAngles.x + dragVelY * Time.deltaTime > 5.0f)
                    if (transform.localEulerAngles.x + dragVelY * Time.deltaTime < 13.0f)
                        transform.RotateAround(rotationCenter, transform.rotation * Vector3.right, dragVelY * Time.deltaTime);
            }
        }

    }

    void RotateUpdate()
    {
        // While not dragging, the rig idles by turning one degree per second about the world
        // origin.
        if (!isDown)
            transform.RotateAround(Vector3.zero, Vector3.down, Time.deltaTime);
    }
}
