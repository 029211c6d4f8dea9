/*
 * Coroutine helpers that slide, scale, shake and pulse a GameObject's transform. Each directional
 * show and hide routine chains two PlayAnim legs: a long travel and a 50-unit overshoot or
 * wind-up. Each leg is started on GameLogic.Instance and waited on, so that object must exist and
 * stay active for the whole sequence. The tweens step their own t from Time.realtimeSinceStartup,
 * so they keep running while Time.timeScale is zero, and a leg with rate speed takes about 1/speed
 * seconds. Each routine takes the transform's value at the moment it starts as its baseline.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GUIAnimation
{
	/// <summary>
	/// Only deactivates the object. Every PlayShowAnim_ routine reactivates it before moving it, so
	/// the panel stays hidden until its slide begins.
	/// </summary>
	public static void PrepareAnimation ( GameObject go )
	{
        go.SetActive(false);
	}

	/// <summary>
	/// The current position is the resting place. The object starts 700 units above it, drops to 50
	/// below it in about 0.25 s (speed 4), then rises back to rest in about 0.17 s (speed 6).
	/// </summary>
	public static IEnumerator PlayShowAnim_TOP ( GameObject go )
	{
        go.SetActive(true);
        Vector3 startPosTemp = go.transform.position;
		Vector3 endPosTemp = go.transform.position;
		
		startPosTemp.y += 700;
		endPosTemp.y -= 50;
		yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 4 ) );
		// The second leg starts where the first ended, so the overshoot settles back exactly on
		// the original position.
		startPosTemp.y = endPosTemp.y;
		endPosTemp.y += 50;
		yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 6 ) );
	}
	
	public static IEnumerator PlayShowAnim_BOTTOM ( GameObject go)
	{
        go.SetActive(true);

        Vector3 startPosTemp = go.transform.position;
		Vector3 endPosTemp = go.transform.position;

		startPosTemp.y -= 700;
		endPosTemp.y += 50;
		yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 4 ) );
		startPosTemp.y = endPosTemp.y;
		endPosTemp.y -= 50;
		yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 6 ) );
	}
	
	/// <summary>
	/// Horizontal version with a 1300-unit travel: it enters from the left, overshoots 50 to the
	/// right, then returns to its starting x.
	/// </summary>
	public static IEnumerator PlayShowAnim_LEFT ( GameObject go)
	{
        go.SetActive(true);

        Vector3 startPosTemp = go.transform.position;
		Vector3 endPosTemp = go.transform.position;

		startPosTemp.x -= 1300;
		endPosTemp.x += 50;
		yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 4 ) );
		startPosTemp.x = endPosTemp.x;
		endPosTemp.x -= 50;
		yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 6 ) );
	}

	public static IEnumerator PlayShowAnim_RIGHT ( GameObject go)
	{
        // A null object ends the coroutine at once, before anything is activated or moved.
        if (go == null)
            yield break;

        go.SetActive(true);

        Vector3 startPosTemp = go.transform.position;
		Vector3 endPosTemp = go.transform.position;
		
		startPosTemp.x += 1300;
		endPosTemp.x -= 50;
		yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 4 ) );
		startPosTemp.x = endPosTemp.x;
		endPosTemp.x += 50;
		yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 6 ) );
	}

	/// <summary>
	/// Winds up 50 units downward in 0.2 s (speed 5), then flies 1000 up in about 0.33 s, ending
	/// 950 above the start. The object is left active there.
	/// </summary>
	public static IEnumerator PlayHideAnim_TOP ( GameObject go)
	{
		Vector3 startPosTemp = go.transform.position;
		Vector3 endPosTemp = go.transform.position;
		
		endPosTemp.y -= 50;
        yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 5 ) );
		
		startPosTemp.y = endPosTemp.y;
		endPosTemp.y += 1000;
        yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 3 ) );
	}
	
	public static IEnumerator PlayHideAnim_BOTTOM (GameObject go )
	{
		Vector3 startPosTemp = go.transform.position;
		Vector3 endPosTemp = go.transform.position;
		
		endPosTemp.y += 50;
        yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 5 ) );
		
		startPosTemp.y = endPosTemp.y;
		endPosTemp.y -= 1000;
        yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 3 ) );
	}
	
	/// <summary>
	/// Winds up 50 units right, then travels 1300 left, ending 1250 left of where it began.
	/// </summary>
	public static IEnumerator PlayHideAnim_LEFT ( GameObject go )
	{
		Vector3 startPosTemp = go.transform.position;
		Vector3 endPosTemp = go.transform.position;
		
		endPosTemp.x += 50;
        yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 5 ) );
		
		startPosTemp.x = endPosTemp.x;
		endPosTemp.x -= 1300;
        yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 3 ) );
	}
	
	public static IEnumerator PlayHideAnim_RIGHT ( GameObject go)
	{
		Vector3 startPosTemp = go.transform.position;
		Vector3 endPosTemp = go.transform.position;
		
		endPosTemp.x -= 50;
        yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 5 ) );
		
		startPosTemp.x = endPosTemp.x;
		endPosTemp.x += 1300;
        yield return GameLogic.Instance.StartCoroutine ( PlayAnim(go, startPosTemp, endPosTemp, 3 ) );
	}
	
	/// <summary>
	/// t grows by real elapsed seconds times speed, and the lerp factor is sqrt(t) clamped to 0..1,
	/// which front-loads the motion. With speed 4, after 1/16 s t is 0.25 and the object is already
	/// halfway.
	/// </summary>
	public static IEnumerator PlayAnim ( GameObject go, Vector3 startPos, Vector3 endPos, float speed)
	{
		float deltaTime = 0.0f;
		float lastTime = Time.realtimeSinceStartup;
		float t = 0.0f;
		while ( t < 1 )
		{
			deltaTime = Time.realtimeSinceStartup - lastTime;
			lastTime = Time.realtimeSinceStartup;
			t += deltaTime * speed;
			go.transform.position = ( Vector3.Lerp ( startPos, endPos, Mathf.Clamp01 ( Mathf.Sqrt ( t ) ) ) );
			// Waits one frame. The last step can push t past 1, and the clamp then lands exactly
			// on endPos.
			yield return 0;
		}
	}


    public static IEnumerator PlayScale(GameObject go, Vector3 startScale, Vector3 endScale, float speed)
    {
        float deltaTime = 0.0f;
        float lastTime = Time.realtimeSinceStartup;
        float t = 0.0f;
        while (t < 1)
        {
            deltaTime = Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;
            t += deltaTime * speed;
            go.transform.localScale = (Vector3.Lerp(startScale, endScale, Mathf.Clamp01(Mathf.Sqrt(t))));
            yield return 0;
        }
    }

    /// <summary>
    /// Moves from the current position to endPos along Util.Berp2, fed with linear t clamped to
    /// 0..1, over about 1/speed seconds.
    /// </summary>
    public static IEnumerator PlayPositionBounce(GameObject go, Vector3 endPos, float speed)
    {
        Vector3 startPos = go.transform.position;
        float deltaTime = 0.0f;
        float lastTime = Time.realtimeSinceStartup;
        float t = 0.0f;
        while (t < 1)
        {
            deltaTime = Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;
            t += deltaTime * speed;
            go.transform.position = (Util.Berp2(startPos, endPos, Mathf.Clamp01(t)));
            yield return 0;
        }
    }

    public static IEnumerator PlayShake(GameObject go, float speed, float intensity = 10)
    {
        float deltaTime = 0.0f;
        float lastTime = Time.realtimeSinceStartup;
        float t = 0.0f;
        Vector3 pos = go.transform.position;
        while (t < 1)
        {
            deltaTime = Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;
            t += deltaTime * speed;
            // Each frame draws a fresh random offset within intensity units of the start, so the
            // jitter never drifts.
            Vector2 rnd = UnityEngine.Random.insideUnitCircle * intensity;
            go.transform.position = pos + new Vector3(rnd.x, rnd.y);
            yield return 0;
        }
        // Restores the exact starting position so the shake leaves no offset behind.
        go.transform.position = pos;
    }

    /// <summary>
    /// Grows localScale by 5% and then back, each half taking about 1/speed seconds. The go != null
    /// checks use Unity's destroyed-object equality, so destroying the object mid-pulse ends the
    /// loops.
    /// </summary>
    public static IEnumerator PlayPulse(GameObject go, float speed)
    {
        // 1st part
        float deltaTime = 0.0f;
        float lastTime = Time.realtimeSinceStartup;
        float t = 0.0f;
        Vector3 scale1 = go.transform.localScale;
        Vector3 scale2 = go.transform.localScale * 1.05f;
        while (t < 1 && go != null)
        {
            deltaTime = Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;
            t += deltaTime * speed;
            // Vector3.Lerp clamps t, so a frame that overshoots 1 still lands on scale2.
            go.transform.localScale = Vector3.Lerp(scale1, scale2, t);
            yield return 0;
        }
        if (go != null)
        {
            go.transform.localScale = scale2;
        }

        // 2nd part
        deltaTime = 0.0f;
        lastTime = Time.realtimeSinceStartup;
        t = 0.0f;
        while (t < 1 && go != null)
        {
            deltaTime = Time.realtimeSinceStartup - lastTime;
            lastTime = Time.realtimeSinceStartup;
            t += deltaTime * speed;
            go.transform.localScale = Vector3.Lerp(scale2, scale1, t);
            yield return 0;
        }
        if (go != null)
        {
            // Ends on scale1, the scale captured when this call began.
            go.transform.localScale = scale1;
        }
    }
	
}
