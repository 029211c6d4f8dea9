/*
 * Runs a roadblock cycle in Police mode, advanced by each OnDistanceTake call with the distance
 * travelled. In state 0 it waits until distance passes nextDistance, then pauses every car
 * generator. In state 1 it waits for the car pool to empty and places a barrier from the pool
 * ahead of the bike. In state 2 it resumes traffic once the bike nears the barrier's end. In state
 * 3 it frees the barrier after the bike passes it, raises the police level and schedules the next
 * roadblock.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrierGenerator : MonoBehaviour
{
	public static BarrierGenerator Instance;
	
	public List<GameObject> currentBarriers = new List<GameObject>();
	
	public CarGenerator[] carGenerators;
	public BarrierPool barrierpool;
	public CarPool carpool;
	public GameObject lastBarrier;

	public float ShowDistance = 200;
	public float RemoveDistance = 40;
	
	public int state;
	float nextDistance = 1000;
	
	public int PoliceLevel {
		get{
			// Without a GameLogic instance the level counts as 0.
			if(GameLogic.Instance == null)
				return 0;
			// The level is capped at the last table index, so with nine entries any level from 8
			// up uses 4000.
			return Mathf.Min(GameLogic.GetPoliceLevel,  BalanceTheGame.roadBlockDistances.Count - 1);
		}
	}
	
	void Awake ()
	{
		Instance = this;
		// The first roadblock comes at the table's first entry, 2000 with the shown values.
		nextDistance = BalanceTheGame.roadBlockDistances [0];
	}
	
	bool isPaused;
	
	public void OnDistanceTake (float distance)
	{
		if (User.GameMode != eGameMode.Police)
			return;
		if (state == 0 && distance > nextDistance) {
			foreach (CarGenerator carGenerator in carGenerators)
				carGenerator.PauseEmitCars (true);
			state = 1;
			Debug.Log("barrier generator - state 1:" + distance + "-" +  nextDistance);
		} else if (state == 1 && carpool.GetActiveCars ().Count <= 0) {
			SpawnNewBarrier (BikeController.Instance.transform.position.z + ShowDistance);
			// With the default length of 100 this gives 140, measured past the barrier's z.
			RemoveDistance = lastBarrier.GetComponent<Barrier> ().length + 40;
			state = 2;
			Debug.Log("barrier generator - state 2");
		} else if (state == 2) {
			// Traffic restarts 200 short of the removal point: for a barrier at z 5000 and
			// RemoveDistance 140, cars resume once the bike passes 4940.
			if (lastBarrier.transform.position.z + RemoveDistance - 200 < BikeController.Instance.transform.position.z) {

				Debug.Log("barrier generator - state 3");
				foreach (CarGenerator carGenerator in carGenerators)
					carGenerator.PauseEmitCars (false);
				state = 3;			
			}
		}
		// This is a separate if rather than another else branch, so a bike already past the
		// removal point can go from state 2 through 3 to 0 in one call.
		if (state == 3) {
			if (lastBarrier.transform.position.z + RemoveDistance < BikeController.Instance.transform.position.z) {

				Debug.Log("barrier generator - state 0");
				DeSpawn (lastBarrier);
				state = 0;
				GameLogic.Instance.IncreasePoliceLevel ();
				// PoliceLevel is read after the increase, so going from level 0 to 1 places the
				// next roadblock 1500 beyond the current distance.
				nextDistance = BalanceTheGame.roadBlockDistances [PoliceLevel] + distance;			
			}
		}
	}
	
	/// <summary>
	/// Clears any placed barrier, lets the traffic flow again and pushes the next roadblock 500
	/// further away.
	/// </summary>
	public void Restart ()
	{
		// A barrier exists only from state 2 on; in state 1 it has not been spawned yet.
		if (state >= 2)
			DeSpawn (lastBarrier);
		foreach (CarGenerator carGenerator in carGenerators)
			carGenerator.PauseEmitCars (false);
		state = 0;
		nextDistance += 500;
		
	}
	
	public void SpawnNewBarrier (float distance)
	{
		lastBarrier = Spawn ();
		lastBarrier.transform.position = new Vector3 (0, 0, BikeController.Instance.transform.position.z + 200);
	}
	
	GameObject Spawn ()
	{
		return barrierpool.Spawn ();
	}

	void DeSpawn(GameObject barrier){
		barrierpool.DeSpawn(barrier);
	}
}
