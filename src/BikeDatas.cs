/*
 * Holds the static bike catalogue: a colour palette and one BikeData record per bike type. The
 * static constructor builds both lists once, before either is first read. Bike.SetColor indexes
 * the palette with a saved integer, and GetBikeDataByID looks up a record by its eBike value.
 */
using UnityEngine;
using System.Collections.Generic;

public static class BikeDatas
{
	public static List<Color> bikeColors;
	public static List<BikeData> datas;

	static BikeDatas()
	{
		// Order matters, because a colour's position is the index saved per bike in PlayerPrefs.
		// Index 0 is white and index 8 is magenta. Reordering or removing entries changes or
		// invalidates stored choices, while appending at the end keeps them.
		List<Color> colors = new List<Color>();
		colors.Add (Color.white);
		colors.Add (Color.black);
		colors.Add (Color.red);
		colors.Add (Color.green);
		colors.Add (Color.gray);
		colors.Add (new Color (0.0f, 0.5f, 0.8f));
		colors.Add (new Color (1.0f, 0.39215687f, 0.0f));
		colors.Add (Color.yellow);
		colors.Add (Color.magenta);
		bikeColors = colors;

		// Each record pairs an eBike value with an eBikeCategory, two strings, two integers, two
		// floats, three float arrays, an image address and a flag. BikeData's constructor fixes
		// what each slot means, so new entries must keep the same argument order. Every existing
		// entry gives five values per array.
		List<BikeData> bds = new List<BikeData> ();
		bds.Add (new BikeData (eBike.Scooter, eBikeCategory.scooter, "Mahaya Scooter", "Scooter", 0, 1000, 1f, 0.3f, new float[] {67, 69, 71, 73, 75}, new float[] {13, 14, 15, 16, 17}, new float[] {5, 6, 7, 8, 9}, "http://images.example/htr_scooter.png", false));
		bds.Add (new BikeData (eBike.Speedster, eBikeCategory.scooter, "Speedster S", "Speedster", 0, 1000, 1f, 0.3f, new float[] {67, 69, 71, 73, 75}, new float[] {13, 14, 15, 16, 17}, new float[] {5, 6, 7, 8, 9}, "http://images.example/htr_speedster.png", false));
		bds.Add (new BikeData (eBike.Crusier, eBikeCategory.harley, "Crusier WL", "Crusier", 2, 2500, 1.2f, 0.3f, new float[] {70, 72, 74, 76, 78}, new float[] {11, 13, 15, 17, 19}, new float[] {7, 8, 9, 10, 11}, "http://images.example/htr_crusier.png", false));
		bds.Add (new BikeData (eBike.Indian, eBikeCategory.harley, "Cherokee B2", "Indian", 3, 6000, 1.25f, 0.3f, new float[] {75, 77, 79, 81, 83}, new float[] {10, 12, 14, 16, 18}, new float[] {7, 8, 9, 10, 11}, "http://images.example/htr_indian.png", false));
		bds.Add (new BikeData (eBike.Fighter, eBikeCategory.harley, "Sizuku Street Warrior", "Fighter", 6, 15000, 1.3f, 0.3f, new float[] {80, 82, 84, 86, 88}, new float[] {8, 10, 12, 14, 16}, new float[] {10, 11, 12, 13, 14}, "http://images.example/htr_fighter.png", false));
		bds.Add (new BikeData (eBike.Adventurer, eBikeCategory.harley, "PMV Journey", "Adventurer", 7, 30000, 1.35f, 0.3f, new float[] {83, 85, 87, 89, 92}, new float[] {11, 13, 15, 17, 19}, new float[] {13, 14, 15, 16, 17}, "http://images.example/htr_adventurer.png", false));
		bds.Add (new BikeData (eBike.KiwiNinja, eBikeCategory.superbike, "Kiwi Ninja ZY", "KiwiNinja", 11, 80000, 1.5f, 0.3f, new float[] {90, 93, 96, 99, 102}, new float[] {12, 14, 15, 16, 19}, new float[] { 14, 15, 17, 18, 20 }, "http://images.example/htr_kiwininja.png", false));
		bds.Add (new BikeData (eBike.SizukuX1000, eBikeCategory.superbike, "Sizuku X1000", "SizukuX1000", 0, 40000, 1.4f, 0.3f, new float[] {87, 90, 92, 98, 99}, new float[] {13, 15, 16, 17, 20}, new float[] { 14, 15, 17, 18, 20 }, "http://images.example/htr_sizukux1000.png", true));
		bds.Add (new BikeData (eBike.MondaTH11, eBikeCategory.superbike, "Monda CBT60", "MondaTH11", 10, 35000, 1.5f, 0.3f, new float[] {85, 88, 90, 96, 97}, new float[] {12, 13, 14, 15, 18}, new float[] { 14, 15, 16, 17, 18 }, "http://images.example/htr_mondath.png", false));
		bds.Add (new BikeData (eBike.CB600, eBikeCategory.superbike, "Monda CT6000", "CB600", 13, 40000, 1.5f, 0.3f, new float[] {86, 89, 91, 97, 98}, new float[] {10, 12, 14, 16, 18}, new float[] { 15, 16, 17, 18, 19 }, "http://images.example/htr_cb600.png", false));
		bds.Add (new BikeData (eBike.MondaCBR, eBikeCategory.superbike, "Mahaya Fenzo-1", "MondaCBR", 17, 80000, 1.7f, 0.3f, new float[] {100, 102, 103, 105, 106}, new float[] {15, 16, 17, 18, 19}, new float[] { 15, 16, 17, 18, 19 }, "http://images.example/htr_mondacbr.png", false));
		bds.Add (new BikeData (eBike.DemonK1, eBikeCategory.superbike, "Dacuti Demon K1", "DemonK1", 0, 60000, 1.5f, 0.3f, new float[] { 90f, 91.5f, 93, 94.5f, 96 }, new float[] { 16, 17, 19, 21, 22 }, new float[] { 13, 14.5f, 16, 17.5f, 19 }, "http://images.example/htr_demonk1.png", true));

		datas = bds;
	}

	/// <summary>
	/// Scans in list order and returns the first record whose BikeType matches, so a duplicated id
	/// hides the later entry. An id with no record yields null, which callers have to handle.
	/// </summary>
	public static BikeData GetBikeDataByID(eBike bId)
	{
		foreach (BikeData bd in datas){
			if (bd.BikeType == bId)
				return bd;
		}
		return null;
	}

}
