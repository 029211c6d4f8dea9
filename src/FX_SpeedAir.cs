/*
 * Keeps a particle effect 15 units in front of the main camera along world forward. Set shows or
 * hides the effect and scales its particles by the speed passed in.
 */
using UnityEngine;

public class FX_SpeedAir : MonoBehaviour
{
    Vector3 pos;
    ParticleSystem ps;

	void Awake ()
    {
        ps = GetComponent<ParticleSystem>();
	}

    public void Set(float speed)
    {
        // Speeds of 50 or below hide the object. At 60 the start speed is 80, and because 60/50
        // clamps to 1 the size is 3.
        gameObject.SetActive(speed > 50.0f);
        ps.startSpeed = 50.0f + speed / 2.0f;
        ps.startSize = Mathf.Clamp01(speed / 50.0f) * 3.0f;
    }

	void Update ()
    {
        // This uses the world forward axis, not the camera's facing, so the effect's position
        // ignores camera rotation.
        pos = Camera.main.transform.position + Vector3.forward * 15.0f;
        this.transform.position = pos;
	}
}
