/*
 * Measures whole seconds between startTime and stopTime; Start creates the Stopwatch, so startTime
 * must come after it.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public class Timer: MonoBehaviour {
    private double seconds;
    private String time;
    private Stopwatch stopwatch;
    void Start()
    {
        stopwatch = new Stopwatch();
    }
	public void startTime() {
        stopwatch.Reset();
        stopwatch.Start();  
	}
	public float stopTime() {

        stopwatch.Stop();
        this.time = stopwatch.Elapsed.ToString();
        // Elapsed is formatted to a string, parsed back and rounded, so 2.6 s returns 3.
        seconds = TimeSpan.Parse(time).TotalSeconds;
        UnityEngine.Debug.Log("******Time-Elapsed::::"+seconds);

        return Mathf.Round((float)seconds);
	}
		
}
