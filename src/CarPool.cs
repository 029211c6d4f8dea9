using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The traffic's cars: the car prefabs and the instances made from them, reused once back in the
/// pool. Picks come from GameLogic's zzRandom, so a multiplayer race meets the same traffic.
/// </summary>
public class CarPool : MonoBehaviour
{
	public List<Car> prefabs = new List<Car>();

	// Every instance made so far, by the index of its prefab.
	private List<List<Car>> instances = new List<List<Car>>();
	private List<Car> activeCars = new List<Car>();
	private int spawnCount = 0;

	/// <summary>
	/// A car from the pool, or a new one, active and ReInit'ed, its siren on only for a police car
	/// in Police mode and its lights on where the level needs them.
	/// </summary>
	public Car Spawn()
	{
		int index = PickPrefab();
		while (instances.Count < prefabs.Count)
			instances.Add(new List<Car>());

		Car car = null;
		foreach (Car c in instances[index])
		{
			if (!c.gameObject.activeSelf)
			{
				car = c;
				break;
			}
		}

		if (car == null)
		{
			car = Instantiate(prefabs[index]);
			car.transform.parent = transform;
			instances[index].Add(car);
		}

		car.gameObject.SetActive(true);
		car.ReInit();
		car.SetSiren(User.GameMode == eGameMode.Police && car.carType == eCarType.policecar);
		car.SwitchLights(RoadGenerator.Instance.levelData.NeedFlashLight);
		activeCars.Add(car);
		return car;
	}

	/// <summary>
	/// In Police mode every n-th car is a police car, n from BalanceTheGame.policeDensity at the
	/// police level; any other car is any prefab.
	/// </summary>
	int PickPrefab()
	{
		if (User.GameMode == eGameMode.Police)
		{
			spawnCount++;
			int n = BalanceTheGame.policeDensity[Mathf.Min(GameLogic.GetPoliceLevel, BalanceTheGame.policeDensity.Count - 1)];
			if (spawnCount % n == 0)
			{
				List<int> police = new List<int>();
				for (int i = 0; i < prefabs.Count; i++)
				{
					if (prefabs[i].carType == eCarType.policecar)
						police.Add(i);
				}
				if (police.Count > 0)
					return police[RandomIndex(police.Count)];
			}
		}
		return RandomIndex(prefabs.Count);
	}

	int RandomIndex(int count)
	{
		return Mathf.Min((int)GameLogic.Instance.zzRandom.Range(0, count), count - 1);
	}

	public void DeSpawn(Car car)
	{
		car.gameObject.SetActive(false);
		activeCars.Remove(car);
	}

	public void DeSpawnAll()
	{
		for (int i = activeCars.Count - 1; i >= 0; i--)
			DeSpawn(activeCars[i]);
	}

	/// <summary>
	/// The cars on the road now. The list is the pool's own; callers only read it.
	/// </summary>
	public List<Car> GetActiveCars()
	{
		return activeCars;
	}

	public void SetSiren(bool on)
	{
		foreach (Car car in activeCars)
		{
			if (car.carType == eCarType.policecar)
				car.SetSiren(on);
		}
	}

	/// <summary>
	/// Moves every instance, on the road or not, when the world is recentred.
	/// </summary>
	public void Shift(Vector3 offset)
	{
		foreach (List<Car> list in instances)
		{
			foreach (Car car in list)
				car.transform.position += offset;
		}
	}
}
