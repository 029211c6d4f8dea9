using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pre-draws 5000 values from a seed so the same sequence can be replayed; after 5000 draws it
/// wraps to the start.
/// </summary>
public class ZZRandom
{
	private List<float> randomList;
	private int currentIndex;
	private int seed;
	private int numRandoms = 5000;

	public ZZRandom(int seed)
	{
		this.randomList = new List<float>();
		// Seeds the shared Unity generator only while the list is filled, then puts it back where it
		// stood, so other random calls do not follow this seed.
		UnityEngine.Random.State state = UnityEngine.Random.state;
		UnityEngine.Random.seed = seed;
		this.seed = seed;
		for (int i = 0; i < this.numRandoms; i++)
		{
			this.randomList.Add(UnityEngine.Random.value);
		}
		this.currentIndex = 0;
		UnityEngine.Random.state = state;
	}

	public float Value()
	{
		float result = this.randomList[this.currentIndex];
		this.currentIndex++;
		if (this.currentIndex >= this.numRandoms)
		{
			this.currentIndex = 0;
		}
		return result;
	}

	public float Range(float min, float max)
	{
		// Gives a value from min up to max, e.g. 0.25 in 10..20 gives 12.5.
		float result = this.randomList[this.currentIndex] * (max - min) + min;
		this.currentIndex++;
		if (this.currentIndex >= this.numRandoms)
		{
			this.currentIndex = 0;
		}
		return result;
	}

	public int GetSeed()
	{
		return this.seed;
	}
}
