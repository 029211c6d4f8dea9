/*
 * Spawns and removes traffic for one travel direction from a CarPool, tracking the cars it spawned
 * in currentCars. OnDistanceTaken, given the bike's current distance, spawns the next car once its
 * planned position comes within ShowDistance, raises mission overtake events the first time a car
 * falls behind, and despawns cars left RemoveDistance behind. Gaps between cars come from MinD and
 * MaxD, which shrink as distance grows and change under traffic jams. In Multiplayer, Start
 * instead precomputes every car up to the finish line as CarDummy entries that advance on their
 * own and become real cars when near.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CarGenerator : MonoBehaviour
{
    public List<Car> currentCars = new List<Car>();

    public static bool isTrafficJam = false;


    /// <summary>
    /// Multiplayer placeholder holding a future car's z and speed before a pooled car exists.
    /// </summary>
    private class CarDummy
    {
        public float pos;
        public float speed;
    }

    private List<CarDummy> carDummies;

    public CarPool pool;

    public bool Backward;

    /// <summary>
    /// Spawn when the next position is within ShowDistance ahead of the bike; remove once a car is
    /// RemoveDistance behind.
    /// </summary>
    public float ShowDistance = 200;
    public float RemoveDistance = 40;
    private Car lastCar;
    /// <summary>
    /// Gap after lastCar at which the next car is placed.
    /// </summary>
    private float lastDistance;
    private float lastCarPos;

    public static float minDistanceBetweenCars = 70;
    public static float maxDistanceBetweenCars = 300;
    public static float minFollowingDistance = 20;
    public static float distanceToDoubleTraffic = 7000;

    public bool pauseEmit = false;

    private bool isPaused = false;

    /// <summary>
    /// On resume, the last spawned car is despawned and forgotten, so LastCarPos reads 0 outside
    /// Multiplayer and the next spawn is placed fresh relative to the bike.
    /// </summary>
    public void PauseEmitCars(bool pause)
    {
        pauseEmit = pause;
        if (pause == false)
        {
            if (lastCar != null)
            {
                for (int i = currentCars.Count - 1; i >= 0; i--)
                {
                    if (currentCars[i] == lastCar)
                    {
                        DeSpawn(currentCars[i]);
                    }
                }

                if (currentCars.Contains(lastCar))
                {
                    currentCars.Remove(lastCar);
                }
            }
            lastCar = null;
            lastDistance = 0;
        }
    }

    /// <summary>
    /// At distance 2800 the multiplier is 2800/7000*0.5 = 0.2; with bike maxSpeed 65 and no jam the
    /// gap is 70*0.8 = 56, and under a jam 0.2*2.5 = 0.5 is capped to 0.3, giving 49. Past 7000 a
    /// jam drops the multiplier to 0, restoring the full 70. Backward lanes use 1.4 times the base.
    /// </summary>
    public float MinD
    {
        get
        {
            if (User.GameMode == eGameMode.Multiplayer)
                return GameLogic.MULTIPLAYER_MIN_TRAFFIC_DISTANCE;

            float multiplier = BikeController.Instance.GetDistance() / distanceToDoubleTraffic * 0.5f;
            if ((Backward && GameLogic.Instance.isTrafficJamBackward) || (!Backward && GameLogic.Instance.isTrafficJam))
            {
                if (multiplier > 0.5f)
                    multiplier = 0;
                else
                {
                    multiplier = Mathf.Min(multiplier * 2.5f, 0.3f);
                }
            }
            else
            {
                multiplier = Mathf.Min(multiplier, 0.3f);
            }
            
            float res = minDistanceBetweenCars + (BikeController.Instance.maxSpeed - 65) * 3.5f;
            if (Backward)
                res *= 1.4f;
            return res * (1 - multiplier);
        }
    }

    /// <summary>
    /// Same scheme as MinD with caps of 0.7 and a jam factor of 3; at distance 2800 with no jam it
    /// gives 300*0.8 = 240. In Police mode a jam past 7000 keeps the reduced gap instead of
    /// resetting it.
    /// </summary>
    public float MaxD
    {
        get
        {
            if (User.GameMode == eGameMode.Multiplayer)
                return GameLogic.MULTIPLAYER_MAX_TRAFFIC_DISTANCE;

            float multiplier = BikeController.Instance.GetDistance() / distanceToDoubleTraffic * 0.5f;
            if ((Backward && GameLogic.Instance.isTrafficJamBackward) || (!Backward && GameLogic.Instance.isTrafficJam))
            {
                if (multiplier > 0.5f  && User.GameMode != eGameMode.Police)
                    multiplier = 0;
                else
                {
                    multiplier = Mathf.Min(multiplier * 3, 0.7f);
                }
            }
            else
            {
                multiplier = Mathf.Min(multiplier, 0.7f);
            }

            float res = maxDistanceBetweenCars + (BikeController.Instance.maxSpeed - 65) * 3.5f;
            if (Backward)
                res *= 1.4f;
            return res * (1 - multiplier);
        }
    }

    /// <summary>
    /// In Reverse mode a generator placed at negative x runs backward; in every other mode all
    /// generators run forward.
    /// </summary>
    void Awake()
    {
        if (User.GameMode == eGameMode.Reverse)
        {
            
            if (transform.position.x < 0)
            {
                Backward = true;
            }
            else
            {
                Backward = false;
            }
        }
        else
            Backward = false;
    }

	/// <summary>
	/// Dummies are placed cumulatively while the running position is below the finish line, so the
	/// last one may lie past it: with finish 1000 and gaps of 300, the first at 300+75 gives 375,
	/// 675, 975 and 1275.
	/// </summary>
	void Start () {
        lastCarPos = Backward ? -200 : 0;
        if (User.GameMode == eGameMode.Multiplayer)
        {
            lastDistance = GameLogic.Instance.zzRandom.Range(MinD, MaxD) + 75;
            float p = 0;
            carDummies = new List<CarDummy>();
            while (p < GameLogic.MULTIPLAYER_FINNISH_LINE)
            {
                p += lastDistance;
                CarDummy dummy = new CarDummy();
                dummy.pos = p;
                dummy.speed = GameLogic.Instance.zzRandom.Range(GameLogic.MULTIPLAYER_MIN_TRAFFIC_SPEED, GameLogic.MULTIPLAYER_MAX_TRAFFIC_SPEED);
                carDummies.Add(dummy);
                lastDistance = GameLogic.Instance.zzRandom.Range(MinD, MaxD);
            }
        }
	}

    /// <summary>
    /// Outside Multiplayer this is the last car's world z, or 0 when there is none; SpawnNewCar
    /// treats 0 as no previous car.
    /// </summary>
    float LastCarPos
    {
        get
        {
            if (User.GameMode == eGameMode.Multiplayer)
                return lastCarPos;

            return lastCar != null ? lastCar.transform.position.z : 0;
        }
    }

    /// <summary>
    /// The new car goes lastDistance beyond the previous one, or random plus 200 ahead of the bike
    /// when there is none, and never nearer than 190 ahead. The next gap is MinD to MaxD 85 percent
    /// of the time, 30 for 10 percent, and twice MaxD for 5 percent.
    /// </summary>
    void SpawnNewCar(float distance)
    {
        float lastCarZ = 0;
        if (LastCarPos == 0)
        {
            lastCarZ = distance + GameLogic.Instance.zzRandom.Range(MinD, MaxD) + 200;
        }
        else
        {
            lastCarZ = LastCarPos + lastDistance;
        }

        if (lastCarZ < distance + 190)
        {
            lastCarZ = distance + GameLogic.Instance.zzRandom.Range(MinD, MaxD) + 190;
        }

        lastCar = Spawn();
        lastCar.isBackward = Backward;
        lastCar.transform.parent = transform;
        lastCar.transform.localPosition = new Vector3(0, 0, lastCarZ);
        lastCar.transform.localEulerAngles = new Vector3(0, Backward ? 180 : 0, 0);
        lastCar.InitMission();
        lastCarPos = lastCarZ;

        float n = GameLogic.Instance.zzRandom.Value();
        if (n < 0.85f)
            lastDistance = GameLogic.Instance.zzRandom.Range(MinD, MaxD);
        else if (n < 0.95f)
            lastDistance = 30;
        else
            lastDistance = MaxD * 2;

        currentCars.Add(lastCar);

        // A new car within 10 units of z of another active car takes that car's speed plus 5,
        // capped at its own maxSpeed.
        List<Car> cars = pool.GetActiveCars();
        foreach (Car car in cars)
        {
            if (car != lastCar)
            {
                if (Mathf.Abs(car.transform.position.z - lastCar.transform.position.z) < 10)
                {
                    lastCar.currentSpeed = Mathf.Min(lastCar.maxSpeed, car.currentSpeed + 5);
                }
            }
        }
    }

    /// <summary>
    /// Places a real car at the dummy's position and speed; when the pool returns no car, nothing
    /// is placed.
    /// </summary>
    void SpawnNewCarMultiplayer(CarDummy carDummy)
    {
        float lastCarZ = carDummy.pos;

        lastCar = Spawn();
        if (lastCar == null)
            return;
        lastCar.isBackward = Backward;
        lastCar.transform.parent = transform;
        lastCar.transform.localPosition = new Vector3(0, 0, lastCarZ);
        lastCar.transform.localEulerAngles = new Vector3(0, Backward ? 180 : 0, 0);
        lastCar.InitMission();
        lastCar.currentSpeed = carDummy.speed;

        lastCarPos = lastCarZ;

        currentCars.Add(lastCar);
    }

    public void OnDistanceTaken(float distance)
    {
        if (User.GameMode == eGameMode.Multiplayer)
        {
            for (int i = 0; i < carDummies.Count; i++)
            {
                CarDummy c = carDummies[i];
                // Dummies are in increasing z order; a dummy within 25 ahead of the previous one
                // gets the previous speed plus 1, so it draws away; behind at speed 20, ahead
                // becomes 21.
                c.pos += c.speed * Time.deltaTime;
                if (i > 0)
                {
                    if (c.pos < carDummies[i-1].pos + 25)
                    {
                        c.speed = carDummies[i-1].speed + 1;
                    }
                }
                // The index steps back after removal so the next dummy, now shifted into this
                // slot, is not skipped.
                if (c.pos <= distance + ShowDistance)
                {
                    SpawnNewCarMultiplayer(c);

                    carDummies.RemoveAt(i);
                    i--;
                }
            }

            // A real car whose carAhead is within 25 units ahead pushes that car to its own speed
            // plus 1.
            List<Car> cars = pool.GetActiveCars();
            foreach (Car car in cars)
            {
                if (car.carAhead != null)
                {
                    if (car.carAhead.transform.position.z < car.transform.position.z + 25)
                    {
                        car.carAhead.currentSpeed = car.currentSpeed + 1;
                    }
                }
            }
        }
        else if (!pauseEmit)
        {
            // At most one car is spawned per call outside Multiplayer.
            if (LastCarPos + lastDistance <= distance + ShowDistance)
            {
                SpawnNewCar(distance);
            }
        }

        // Runs backward because cars are removed from the list during the loop.
        for (int i = currentCars.Count - 1; i >= 0; i--)
		{
            // A car counts as passed when it is more than 5 units behind the bike; it is slowed to
            // 10 and only forward generators raise the general and type or colour specific
            // overtake events.
            if (currentCars[i].transform.position.z + 5 < distance && !currentCars[i].wasOverTaken)
		    {
                currentCars[i].wasOverTaken = true;
                currentCars[i].currentSpeed = 10;

                if (!Backward)
                {
                    MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeCars);

                    switch (currentCars[i].carType)
                    {
                        case eCarType.ambulance:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeAmbulance);
                            break;
                        case eCarType.bus:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeBus);
                            break;
                        case eCarType.firetruck:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeFireTruck);
                            break;
                        case eCarType.policecar:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakePolice);
                            break;
                        case eCarType.sportcar:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeSportcar);
                            break;
                        case eCarType.taxi:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeTaxi);
                            break;
                    }

                    switch (currentCars[i].carColor)
                    {
                        case eCarColor.red:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeRedCars);
                            break;
                        case eCarColor.grey:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeGreyCars);
                            break;
                         case eCarColor.white:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeWhiteCars);
                            break;
                        case eCarColor.blue:
                            MissionSystem.OnEvent(MissionSystem.Mission.eType.overTakeBlueCars);
                            break;
                    }
                }


            }

            // A passed car can also be removed in the same call if it is already RemoveDistance
            // behind.
            if (currentCars[i].transform.position.z + RemoveDistance < distance)
			{
                Car car = currentCars[i];
                currentCars.RemoveAt(i);
                DeSpawn(car);
			}
		}
	}

    Car Spawn()
    {
        return pool.Spawn();
    }

    void DeSpawn(Car car)
    {
        pool.DeSpawn(car);
    }

    /// <summary>
    /// Forwards the pause to each current car; spawning is controlled separately by PauseEmitCars.
    /// </summary>
    public void Pause(bool pause)
    {
        isPaused = pause;
        foreach(Car car in currentCars)
        {
            car.Pause(pause);
        }
    }

    /// <summary>
    /// Returns every current car to the pool and resets spawn tracking so the next spawn starts
    /// fresh; pauseEmit is left as is.
    /// </summary>
    public void Restart()
    {
        for (int i = currentCars.Count-1; i >= 0; i--)
        {
            DeSpawn(currentCars[i]);
        }
        currentCars.Clear();
        lastDistance = 0;
        lastCarPos = 0;
        lastCar = null;

        Pause(false);
    }
}
