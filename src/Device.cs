/*
 * Serializable pair of a device model name and an integer score.
 */
using UnityEngine;

[System.Serializable]
public class Device {
	
	public string modelName;
	public int score;
	
	public Device(string mName, int s){
		modelName = mName;
		score = s;
	}
}
