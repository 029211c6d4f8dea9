/*
 * Registers itself as the static instance and calls CheckForIPodMusic whenever the application
 * resumes from pause.
 */
using UnityEngine;


public class IPodMusicPlugin : MonoBehaviour
{
    public static IPodMusicPlugin instance;
    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
    }

    void OnApplicationPause(bool pause)
    {
		if( !pause )
	        CheckForIPodMusic();
	}
	
	public void CheckForIPodMusic()
	{
	}
}
