/*
 * Static tuning tables; BarrierGenerator reads roadBlockDistances by police level to space
 * roadblocks, clamping any higher level to the last entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class BalanceTheGame {

	public static List<float> roadBlockDistances = new List<float>{2000f, 1500f, 1750f, 2000f, 2000f, 2000f, 2500f, 3000f, 4000f};
	public static List<int> policeDensity = new List<int>{5, 4, 3, 2, 3};
	public static List<float> policeAggresivity = new List<float>{0.3f, 0.45f, 0.6f, 0.75f, 0.9f, 1.2f, 1.5f, 1.7f};
	public static int PoliceLevelHelicopter = 2;
}
