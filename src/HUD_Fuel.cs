/*
 * Tracks a fuel value and drives a fuel HUD from it. Refresh stores the value and shades the fuel
 * bar, while Update reads the stored value every frame to pick the out, blinking-low or normal
 * icon state. OnFuelAdded waits for any running pop-up to finish, then fades and raises a white
 * marker.
 */
using System.Collections;
using UnityEngine;

// HUD fuel.
public class HUD_Fuel : MonoBehaviour
{
    // The rend p b_fuel.
    public MeshRenderer rend_pb_fuel;

    // The fuel icon.
    public GameObject fuel_icon;

    // The fuel low icon.
    public GameObject fuel_low_warning;

    // The fuel out icon.
    public GameObject fuel_out_warning;

    // The fuel added icon.
    public GameObject fuel_added;

    // The fuel added object.
    public Transform fuel_added_obj;

    // The current fuel.
    private float fuel;

    // Awake this instance.
    private void Awake()
    {
        fuel_low_warning.SetActive(false);
        fuel_out_warning.SetActive(false);
        fuel_added.SetActive(false);
    }

    // Refresh the specified fuel.
    public void Refresh(float fuel)
    {
        this.fuel = fuel;

        // Bar alpha is one minus fuel over 180, clamped: fuel 90 gives 0.5, fuel 180 or more gives
        // 0.
        float alpha = fuel / 180.0f;
        rend_pb_fuel.material.SetFloat("_Alpha", Mathf.Clamp01(1.0f - alpha));
    }

    // On the fuel added.
    public IEnumerator OnFuelAdded(float amount)
    {
        // Waiting frame by frame while the pop-up is active makes overlapping calls run one after
        // another.
        while (fuel_added.activeSelf)
        {
            yield return 0;
        }

        fuel_added.SetActive(true);

        fuel_added_obj.transform.localPosition = Vector3.zero;
        fuel_added_obj.GetComponent<MeshRenderer>().material.color = Color.white;
        yield return new WaitForSeconds(0.5f);
        float t = 0.0f;
        while (t < 1.0f)
        {
            // Doubling deltaTime makes the fade and rise last about half a second.
            t += Time.deltaTime * 2.0f;
            fuel_added_obj.GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - t);
            fuel_added_obj.Translate(Vector3.up * 200.0f * Time.deltaTime);
            yield return 0;
        }

        fuel_added.SetActive(false);
    }

    // Update this instance.
    private void Update()
    {
        // Zero or negative fuel is tested first, so it shows the out warning, not the low one.
        if (fuel <= 0)
        {
            fuel_out_warning.SetActive(true);
            fuel_low_warning.SetActive(false);
            fuel_icon.SetActive(true);
        }
        else if (fuel < 10.0f)
        {
            // The sine of five times the time is positive for half of each 1.26 second period,
            // giving the blink.
            bool isBlink = Mathf.Sin(Time.time * 5.0f) > 0.0f;
            fuel_low_warning.SetActive(isBlink);
            fuel_icon.SetActive(isBlink);
            fuel_out_warning.SetActive(false);
        }
        else
        {
            fuel_low_warning.SetActive(false);
            fuel_icon.SetActive(true);
            fuel_out_warning.SetActive(false);
        }
    }
}
