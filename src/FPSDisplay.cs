/*
 * Shows the frame time and frame rate in the top-left corner of the screen. Update keeps a
 * smoothed frame time, and OnGUI turns it into milliseconds and frames per second and draws white
 * text whose height is two percent of the screen height.
 */
using UnityEngine;
using System;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
    
    void Update()
    {
        // This is an exponential moving average that moves ten percent toward the latest frame.
        // For example, a stored 0.016 s and a new frame of 0.033 s give 0.016 + 0.0017 = 0.0177 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        
        GUIStyle style = new GUIStyle();
        
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
        float msec = deltaTime * 1000.0f;
        float fps = 1.0f / deltaTime;
        string text = String.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
