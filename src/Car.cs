/*
 * Drives one traffic vehicle. Each frame it moves along its facing at currentSpeed, spins its
 * wheels, and slows or pushes against the car ahead, which it finds by scanning the pool's active
 * cars. In Police mode, police cars also steer sideways toward the bike, using lane checks that
 * scan the same active list. After spawning, InitMission decides from unfinished missions whether
 * the car shows an arrow marker, possibly limited to a distance window that Update re-checks each
 * frame. ReInit resets per-spawn state, and Pause stops Update entirely.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colours matched by InitMission and by CarGenerator's overtake events; green has no case in
/// either switch.
/// </summary>
public enum eCarColor
{
    red = 0,
    grey,
    blue,
    green,
    white
}

/// <summary>
/// normalcar has no mission case in InitMission and no overtake case in CarGenerator.
/// </summary>
public enum eCarType
{
    policecar = 0,
    taxi,
    bus,
    ambulance,
    firetruck,
    sportcar,
    normalcar
}


public class Car : MonoBehaviour {

    public GameObject[] flares;
    /// <summary>
    /// Child object whose BoxCollider Start enlarges around the car's own; ReInit calls SetActive
    /// on it without a null check, so a car reused through ReInit needs it assigned.
    /// </summary>
    public GameObject nearmiss;
    public eCarColor carColor;
    public eCarType carType;
    /// <summary>
    /// Set by CarGenerator at spawn; in InitMission overtake missions match only when this is
    /// false, while near-miss missions match in either direction.
    /// </summary>
    public bool isBackward;

    /// <summary>
    /// Set by CarGenerator the first time the bike passes this car and cleared by ReInit, so
    /// overtake events fire at most once per spawn.
    /// </summary>
    public bool wasOverTaken;

    public GameObject siren;

    public Transform[] wheels;
    /// <summary>
    /// Accumulated wheel pitch in degrees; it grows 1200 per second whatever the car's speed.
    /// </summary>
    private float wheelX = 0;

    /// <summary>
    /// ReInit draws the spawn speed between minSpeed and maxSpeed; maxSpeed also limits how far
    /// Update may push the car ahead.
    /// </summary>
    public float minSpeed = 15;
    public float maxSpeed = 30;
    public float randomX = 0.4f;

    private bool needArrow = false;

    private Transform Arrow;

    /// <summary>
    /// Units per second along the car's facing; written by ReInit, by other cars' following logic
    /// in Update, and by CarGenerator.
    /// </summary>
    public float currentSpeed;

    /// <summary>
    /// x and y hold a mission's min and max distance; y greater than zero means a window is active,
    /// and zero means none.
    /// </summary>
    private Vector2 range = Vector2.zero;

    private bool isPaused = false;

    public void SetSiren(bool on)
    {
        if (siren != null)
            siren.SetActive(on);
    }

    public void SwitchLights(bool on)
    {
        foreach(GameObject flare in flares)
        {
            flare.SetActive(on);
        }
    }

    /// <summary>
    /// Does nothing once an arrow exists; otherwise it instantiates Game.Instance.Arrow, parents it
    /// to this car at local origin, and so the arrow moves with the car.
    /// </summary>
    public void CreateArrow()
    {
        if (Arrow != null)
            return;

        Arrow = Instantiate(Game.Instance.Arrow);
        Arrow.parent = transform;
        Arrow.localPosition = Vector3.zero;
    }

    private Transform _transform;
    /// <summary>
    /// Caches the transform; the scans in the CanMove methods read other cars' _transform, so every
    /// car's Awake must have run before any scan.
    /// </summary>
    void Awake()
    {
        _transform = transform;
    }
	/// <summary>
	/// The near-miss box keeps the car box's centre and grows by 1.6 in x and 1.35 in z; a 2 by 1.5
	/// by 4 car box becomes 3.6 by 1.5 by 5.35.
	/// </summary>
	void Start () {
        if (nearmiss != null)
        {
            BoxCollider boxCarCollider = GetComponent<BoxCollider>();
            BoxCollider boxNearMissCollider = nearmiss.GetComponent<BoxCollider>();
            boxNearMissCollider.center = boxCarCollider.center;
            boxNearMissCollider.size = new Vector3(boxCarCollider.size.x + 1.6f, boxCarCollider.size.y, boxCarCollider.size.z + 1.35f);
        }

        // Per-car factors: aggressivity scales police steering from 0.5 to 1.3, and the first
        // slalom starts 0 to 10 seconds after Start.
        thisPoliceCarAgressivity = GameLogic.Instance.zzRandom.Range(0.5f, 1.3f);
        nextPoliceCarSlalomTime = GameLogic.Instance.zzRandom.Range(0f, 10f);
	}

    /// <summary>
    /// Current yaw in degrees, eased toward the steering target each frame.
    /// </summary>
    private float policeAngle = 0;
    private float thisPoliceCarAgressivity;
    private float nextPoliceCarSlalomTime;
    /// <summary>
    /// Steering value p starts at -1, 0 or 1 toward the bike; within 1.7 units laterally the car
    /// holds its line.
    /// </summary>
    void PoliceAI()
    {
        float p = BikeController.Instance.transform.position.x - _transform.position.x;
        if (Mathf.Abs(p) > 1.7f)
        {
            if (p > 0)
                p = 1;
            else
                p = -1;
        }
        else
        {
            p = 0;
        }

        // A side blocked by another car zeroes steering toward it.
        bool canMoveLeft = CanMoveLeft();
        bool canMoveRight = CanMoveRight();

        if (p < 0 && !canMoveLeft)
        {
            p = 0;
        }else if (p > 0 && !canMoveRight)
        {
            p = 0;
        }

        // The police level is clamped to the list's last index, so with three entries levels 2 and
        // above all use the final entry.
        float mult = BalanceTheGame.policeAggresivity[Mathf.Min(BalanceTheGame.policeAggresivity.Count - 1, GameLogic.GetPoliceLevel)] * thisPoliceCarAgressivity;
        p *= mult;

        // Once the timer goes negative and both sides are free near the centre (abs x under 5), a
        // sine weave is added; at -3 seconds the timer resets to 5 to 15 seconds, so each weave
        // lasts about 3 seconds.
        nextPoliceCarSlalomTime -= Time.deltaTime;

        if (nextPoliceCarSlalomTime < 0)
        {
            if (canMoveLeft && canMoveRight)
            {
                if (Mathf.Abs(transform.position.x) < 5)
                    p += Mathf.Sin(nextPoliceCarSlalomTime * Mathf.PI * 1.57f * mult) * 1.5f * mult;
            }

            if (nextPoliceCarSlalomTime < -3)
                nextPoliceCarSlalomTime = GameLogic.Instance.zzRandom.Range(5f, 15f);
        }

        // Target yaw is p times 2.5 degrees; with p of 1 the car turns toward 2.5 degrees, closing
        // the gap by 15 times deltaTime per frame.
        float newPoliceAngle = Util.AngleDiff(policeAngle, p * 2.5f);
        policeAngle += newPoliceAngle * Time.deltaTime * 15;
        
        // Lateral speed is p times 2 units per second; p of 1.3 moves 2.6 units per second.
        _transform.position = new Vector3(_transform.position.x + p * Time.deltaTime * 2, _transform.position.y, _transform.position.z);
        _transform.eulerAngles = new Vector3(0, policeAngle, 0);
    }

    Vector3 moveLeftPosCar = Vector3.zero;
    Vector3 moveLeftPosActual = Vector3.zero;
    /// <summary>
    /// False when any other active car is within 15 units in z and strictly between 0 and 5 units
    /// to the left in x.
    /// </summary>
    bool CanMoveLeft()
    {
        bool ret = true;
        CarPool carPools = BikeController.Instance.GetCarPool();
        List<Car> actCars = carPools.GetActiveCars();
        moveLeftPosActual = _transform.position;
        foreach (Car c in actCars)
        {
            if (c == this)
                continue;

            moveLeftPosCar = c._transform.position;
            if (Mathf.Abs(moveLeftPosCar.z - moveLeftPosActual.z) < 15)
            {
                
                if (moveLeftPosCar.x < moveLeftPosActual.x && moveLeftPosCar.x - moveLeftPosActual.x > -5)
                {
                    ret = false;
                    break;
                }
            }
        }

        return ret;
    }

    bool retCanMoveForward = true;
    Vector3 moveForwardPosCar = Vector3.zero;
    Vector3 moveForwardPosActual = Vector3.zero;
    /// <summary>
    /// False when another active car is ahead within 15 units in z and 4 units in x and is not
    /// faster; a faster car ahead is skipped but still stored in carAhead, and carAhead keeps its
    /// last value when no car qualifies.
    /// </summary>
    bool CanMoveForward()
    {
        this.retCanMoveForward = true;
        CarPool carPools = BikeController.Instance.GetCarPool();
        List<Car> actCars = carPools.GetActiveCars();
        moveForwardPosActual = _transform.position;
        foreach (Car c in actCars)
        {
            if (c == this)
                continue;

            moveForwardPosCar = c._transform.position;

            if (moveForwardPosCar.z > moveForwardPosActual.z && moveForwardPosCar.z - moveForwardPosActual.z < 15)
            {

                if (Mathf.Abs(moveForwardPosCar.x - moveForwardPosActual.x) < 4)
                {
                    carAhead = c;
                    if (carAhead.currentSpeed > this.currentSpeed)
                    {
                        continue;
                    }

                    this.retCanMoveForward = false;
                    break;
                }
            }
        }
        return this.retCanMoveForward;
    }

    /// <summary>
    /// Read by Update right after CanMoveForward and by CarGenerator's multiplayer speed pass.
    /// </summary>
    public Car carAhead;

    Vector3 moveRightPosCar = Vector3.zero;
    Vector3 moveRightPosActual = Vector3.zero;
    /// <summary>
    /// Mirror of CanMoveLeft: blocked by a car strictly between 0 and 5 units to the right within
    /// 15 units of z.
    /// </summary>
    bool CanMoveRight()
    {
        bool ret = true;
        CarPool carPools = BikeController.Instance.GetCarPool();
        List<Car> actCars = carPools.GetActiveCars();
        moveRightPosActual = _transform.position;
        foreach (Car c in actCars)
        {
            if (c == this)
                continue;

            moveRightPosCar = c._transform.position;
            if (Mathf.Abs(moveRightPosCar.z - moveRightPosActual.z) < 15)
            {

                if (moveRightPosCar.x > moveRightPosActual.x && moveRightPosCar.x - moveRightPosActual.x < 5)
                {
                    ret = false;
                    break;
                }
            }
        }

        return ret;
    }

	void Update () {
        if (isPaused)
            return;
        
        if (User.GameMode == eGameMode.Police && carType == eCarType.policecar)
            PoliceAI();

        // Motion follows the car's facing, so cars rotated 180 degrees travel toward negative z.
        _transform.localPosition += _transform.forward * currentSpeed * Time.deltaTime;

        wheelX += 1200 * Time.deltaTime;
        foreach (Transform wheel in wheels)
        {
            wheel.localEulerAngles = new Vector3(wheelX, 0, 0);
        }

        // With an active window, the arrow shows only while z plus the bike's PlusDistance lies
        // strictly inside it; without a window, InitMission's setting stands.
        if (needArrow || range.y > 0)
        {
            if (range.y > 0)
            {
                if (Arrow == null)
                {
                    CreateArrow();
                }
                bool inRange = (_transform.position.z + BikeController.Instance.PlusDistance > range.x && _transform.position.z + BikeController.Instance.PlusDistance < range.y);
                if (Arrow.gameObject.activeSelf != inRange)
                {
                    Arrow.gameObject.SetActive(inRange);
                }
            }
        }

        // Relies on carAhead set by the CanMoveForward call just made. With own speed 20, car
        // ahead at 18 and free, and maxSpeed 30, the car ahead becomes 25; otherwise this car
        // drops to 13.
        if (!CanMoveForward() && User.GameMode != eGameMode.Multiplayer)
        {
            if (carAhead.CanMoveForward() && currentSpeed + 5 <= this.maxSpeed)
            {
                carAhead.currentSpeed = currentSpeed + 5;
            }
            else
            {
                currentSpeed = carAhead.currentSpeed - 5;
            }
        }
	}

    public void Pause(bool pause)
    {
        isPaused = pause;
    }

    /// <summary>
    /// Spawn speed lies between minSpeed and maxSpeed; police cars in Police mode are scaled by 1
    /// to 2, so 20 can become 40, above maxSpeed.
    /// </summary>
    public void ReInit()
    {
        nearmiss.SetActive(true);
        isPaused = false;
        wasOverTaken = false;
        currentSpeed = GameLogic.Instance.zzRandom.Range(minSpeed, maxSpeed);
        if (User.GameMode == eGameMode.Police && carType == eCarType.policecar)
            currentSpeed *= GameLogic.Instance.zzRandom.Range(1f, 2f);
    }

    /// <summary>
    /// Resets the marker, then checks each unfinished mission against this car's type or colour. A
    /// later non-matching mission does not clear needArrow. For a match with a distance window, the
    /// window is stored, so the last such mission wins, and needArrow becomes whether the car is
    /// inside it now. The arrow is always created and set to needArrow at the end.
    /// </summary>
    public void InitMission()
    {
        needArrow = false;
        range = Vector2.zero;

        if (User.GameMode != eGameMode.Multiplayer)
        {
            MissionSystem.Level level = MissionSystem.GetActualLevel();
            for (int i = 0; i < level.missions.Count; i++)
            {
                MissionSystem.Mission m = level.missions[i];

                if (MissionSystem.IsMissionFinished(i))
                    continue;

                bool found = false;

                switch (m.type)
                {
                    case MissionSystem.Mission.eType.overTakeAmbulance:
                        if (!isBackward)
                        if (carType == eCarType.ambulance)
                        {
                            found = true;
                        }
                        break;
                    case MissionSystem.Mission.eType.nearMissAmbulance:
                        if (carType == eCarType.ambulance)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.overTakeBlueCars:
                        if (!isBackward)
                        if (carColor == eCarColor.blue)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.nearMissBlueCars:
                        if (carColor == eCarColor.blue)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.overTakeBus:
                        if (!isBackward)
                        if (carType == eCarType.bus)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.nearMissBus:
                        if (carType == eCarType.bus)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.overTakeFireTruck:
                        if (!isBackward)
                        if (carType == eCarType.firetruck)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.nearMissFireTruck:
                        if (carType == eCarType.firetruck)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.overTakeGreyCars:
                        if (!isBackward)
                        if (carColor == eCarColor.grey)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.nearMissGreyCars:
                        if (carColor == eCarColor.grey)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.overTakePolice:
                        if (!isBackward)
                        if (carType == eCarType.policecar)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.nearMissPolice:
                        if (carType == eCarType.policecar)
                        {
                            found = true;
                        }
                        break;



                    case MissionSystem.Mission.eType.overTakeRedCars:
                        if (!isBackward)
                            if (carColor == eCarColor.red)
                            {
                                found = true;
                            }
                        break;

                    case MissionSystem.Mission.eType.nearMissRedCars:
                        if (carColor == eCarColor.red)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.overTakeSportcar:
                        if (!isBackward)
                        if (carType == eCarType.sportcar)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.nearMissSportcar:
                        if (carType == eCarType.sportcar)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.overTakeTaxi:
                        if (!isBackward)
                        if (carType == eCarType.taxi)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.nearMissTaxi:
                        if (carType == eCarType.taxi)
                        {
                            found = true;
                        }
                        break;


                    case MissionSystem.Mission.eType.overTakeWhiteCars:
                        if (!isBackward)
                        if (carColor == eCarColor.white)
                        {
                            found = true;
                        }
                        break;

                    case MissionSystem.Mission.eType.nearMissWhiteCars:
                        if (carColor == eCarColor.white)
                        {
                            found = true;
                        }
                        break;


                }

                // Opposing-lane missions count only cars travelling backward.
                if (m.isOnlyOpposingLane && !isBackward)
                    found = false;

                // Police-chase missions count only in Police mode.
                if (m.isPoliceChase && User.GameMode != eGameMode.Police)
                    found = false;

                if (found)
                    needArrow = true;

                if (found && m.maxDistance > 0)
                {
                    range.x = m.minDistance;
                    range.y = m.maxDistance;
                    if (needArrow)
                    {
                        needArrow = (_transform.position.z + BikeController.Instance.PlusDistance > range.x && _transform.position.z + BikeController.Instance.PlusDistance < range.y);
                    }
                }
            }
        }
        if (Arrow == null)
        {
            CreateArrow();
        }
        Arrow.gameObject.SetActive(needArrow);
    }
}
