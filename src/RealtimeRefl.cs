/*
 * At start, shows realTime if the device supports render textures and norealTime if it does not,
 * hiding the other object.
 */
using UnityEngine;

public class RealtimeRefl : MonoBehaviour {

	public GameObject realTime, norealTime;
	
	// Use this for initialization
	void Start () {
		if(SystemInfo.supportsRenderTextures){
				realTime.SetActive(true);
				norealTime.SetActive(false);
		}else{
				realTime.SetActive(false);
				norealTime.SetActive(true);
		}
	}
}
