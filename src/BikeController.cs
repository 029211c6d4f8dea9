using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The ridden bike, on the rider's root in the race scene (the root holds the Rigidbody and the
/// BoxCollider; the selected bike's prefab becomes its child). Reads the keys (arrows steer, throttle
/// and brake, Space wheelie), moves the bike and hands the ride each frame to GameLogic, the traffic,
/// the roadblocks, the road, the bike model, its cockpit and the camera. Near misses and crashes come in
/// through the physics messages; Die plays the crash and offers the revive. In multiplayer it records
/// its own ghost and ends the race at the finish line.
/// </summary>
public class BikeController : MonoBehaviour
{
	public static BikeController Instance;

	/// <summary>
	/// Seconds between two recorded ghost samples; GhostBike plays them back at the same step.
	/// </summary>
	public static float recordTime = 0.25f;

	/// <summary>
	/// The bike keeps within this distance of the road's middle on x.
	/// </summary>
	public const float ROAD_HALF_WIDTH = 8.0f;

	/// <summary>
	/// Outside multiplayer the whole road is moved back by this much on z each time the bike passes
	/// it, so positions stay small floats; PlusDistance keeps what was taken off.
	/// </summary>
	public const float RECENTRE_DISTANCE = 2000.0f;

	const int GEARS = 5;

	[HideInInspector] public Bike bike;
	[HideInInspector] public float currentSpeed;
	/// <summary>
	/// Top speed in world units (metres) per second: the bike's MaxSpeed at its speed upgrade level.
	/// </summary>
	[HideInInspector] public float maxSpeed;
	[HideInInspector] public float handling;
	[HideInInspector] public float braking;
	/// <summary>
	/// Distance taken off z by recentring the world; GetDistance adds it back.
	/// </summary>
	[HideInInspector] public float PlusDistance;

	[Space(20)]
	public CarGenerator[] carGenerators;
	public CarPool carPool;
	public RoadCurve roadCurve;
	public BikeCamera bikeCamera;
	public FX_SpeedAir fxSpeedAir;

	/// <summary>
	/// Police helicopter: inactive until EnableHelicopter, then it hovers ahead of and above the bike.
	/// </summary>
	[Space(20)]
	public Transform Helicopter;
	/// <summary>
	/// The police car that follows behind the bike in Police mode; inactive otherwise.
	/// </summary>
	public Transform BikeFollow;
	public AudioSource PoliceRadio;
	/// <summary>
	/// Flashes now and then on the TropicalStorm level; inactive otherwise.
	/// </summary>
	public Light Lightning;

	public Vector3 helicopterOffset = new Vector3(0.0f, 14.0f, 35.0f);
	public float bikeFollowDistance = 14.0f;

	private bool paused = false;
	private bool crashed = false;
	private bool finished = false;

	// Steering eased toward the keys, -1 (left) to 1 (right), and the wheelie, 0 to 1.
	private float turn = 0;
	private float wheely = 0;

	private int revivesMade = 0;

	private Vector3 cameraLocalPosition;
	private Quaternion cameraLocalRotation;

	// The cars' nearmiss triggers the bike is inside now.
	private List<GameObject> nearMisses = new List<GameObject>();

	private GhostData ghostRecord;
	private float recordTimer = 0;

	private float lightningTimer = 0;

	void Awake()
	{
		Instance = this;
		// Every race starts with the HUD's counter; only resuming from the pause skips it.
		HUD.needCounter = true;

		BikeData data = BikeDatas.GetBikeDataByID((eBike)User.SelectedBike);
		GameObject go = Instantiate(Resources.Load<GameObject>(data.PrefabName));
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.SetActive(true);
		bike = go.GetComponent<Bike>();

		maxSpeed = data.MaxSpeed[User.GetBikeLevel(data.BikeType, eUpgrade.speed)];
		handling = data.Handling[User.GetBikeLevel(data.BikeType, eUpgrade.handling)];
		// The braking array is stored as Fuel.
		braking = data.Fuel[User.GetBikeLevel(data.BikeType, eUpgrade.brake)];
	}

	void Start()
	{
		cameraLocalPosition = bikeCamera.transform.localPosition;
		cameraLocalRotation = bikeCamera.transform.localRotation;

		Helicopter.gameObject.SetActive(false);

		bool police = User.GameMode == eGameMode.Police;
		BikeFollow.gameObject.SetActive(police);
		if (police)
			BikeFollow.position = transform.position + Vector3.back * bikeFollowDistance;
		PoliceRadio.gameObject.SetActive(police);
		if (police && User.SoundEnabled)
		{
			PoliceRadio.loop = true;
			PoliceRadio.Play();
		}

		Lightning.gameObject.SetActive(RoadGenerator.Instance.levelData.LevelType == eLevel.TropicalStorm);
		Lightning.enabled = false;
		lightningTimer = Random.Range(3.0f, 8.0f);

		if (bike.engineSound != null && User.SoundEnabled)
		{
			bike.engineSound.loop = true;
			bike.engineSound.Play();
		}

		if (User.GameMode == eGameMode.Multiplayer)
		{
			ghostRecord = new GhostData();
			ghostRecord.bike = bike.bikeType;
			ghostRecord.upg_speed = User.GetBikeLevel(bike.bikeType, eUpgrade.speed);
			ghostRecord.upg_handling = User.GetBikeLevel(bike.bikeType, eUpgrade.handling);
			ghostRecord.upg_brake = User.GetBikeLevel(bike.bikeType, eUpgrade.brake);
			ghostRecord.effectiveSpeed = maxSpeed;
			ghostRecord.randomSeed = MultiplayerVersusGUI.selectedGhostData.randomSeed;
			ghostRecord.bps = new List<BikePosition>();
			// GhostBike plays from sample 3, so samples 0 to 3 all hold the start and sample 3 + i is
			// the position at i * recordTime, counted like the race time from the start.
			for (int i = 0; i <= 3; i++)
				RecordPosition();
		}
	}

	void Update()
	{
		if (paused)
			return;

		UpdatePolice();
		UpdateLightning();

		if (User.GameMode == eGameMode.Multiplayer && !finished)
			Record();

		if (crashed || finished)
			return;

		float dt = Time.deltaTime;
		// The ride waits for the HUD's start counter.
		bool riding = !HUD.needCounter;

		float steer = 0;
		if (riding)
		{
			if (Input.GetKey(KeyCode.LeftArrow))
				steer -= 1;
			if (Input.GetKey(KeyCode.RightArrow))
				steer += 1;

			if (Input.GetKey(KeyCode.DownArrow))
			{
				// Braking 5 stops from 70 in about 9 s, braking 20 in about 2.5 s.
				currentSpeed = Mathf.MoveTowards(currentSpeed, 0, braking * 1.5f * dt);
			}
			else if (Input.GetKey(KeyCode.UpArrow))
			{
				// Pulls hard from a standstill and eases off toward the top speed.
				float acceleration = (6.0f + maxSpeed * 0.15f) * (1.0f - 0.7f * currentSpeed / maxSpeed);
				currentSpeed = Mathf.MoveTowards(currentSpeed, maxSpeed, acceleration * dt);
			}
			else
			{
				// Rolling without throttle slowly loses speed.
				currentSpeed = Mathf.MoveTowards(currentSpeed, 0, 2.0f * dt);
			}
		}

		turn = Mathf.MoveTowards(turn, steer, dt * 4.0f);
		bool wheelyHeld = riding && Input.GetKey(KeyCode.Space) && currentSpeed > maxSpeed * 0.5f;
		wheely = Mathf.MoveTowards(wheely, wheelyHeld ? 1.0f : 0.0f, dt * 2.0f);

		if (riding)
		{
			Vector3 pos = transform.position;
			// Sideways speed comes from handling and grows with speed up to 10, so a standing bike
			// does not slide.
			pos.x += turn * handling * 0.7f * Mathf.Clamp01(currentSpeed / 10.0f) * dt;
			pos.x = Mathf.Clamp(pos.x, -ROAD_HALF_WIDTH, ROAD_HALF_WIDTH);
			pos.z += currentSpeed * dt;
			transform.position = pos;

			if (User.GameMode != eGameMode.Multiplayer && transform.position.z > RECENTRE_DISTANCE)
				RecentreWorld();

			bool reverseLine = User.GameMode == eGameMode.Reverse && transform.position.x < 0;
			bool highspeed = currentSpeed > maxSpeed * 0.8f;
			GameLogic.Instance.OnDistanceTaken(GetDistance(), reverseLine, wheely > 0.5f, highspeed);

			foreach (CarGenerator carGenerator in carGenerators)
				carGenerator.OnDistanceTaken(transform.position.z);
			BarrierGenerator.Instance.OnDistanceTake(GetDistance());
			roadCurve.SetDistanceTaken(GetDistance());
			RoadGenerator.Instance.OnDistanceTaken(transform.position.z);

			if (User.GameMode == eGameMode.Multiplayer && transform.position.z >= GameLogic.MULTIPLAYER_FINNISH_LINE)
			{
				Finish();
				return;
			}
		}

		UpdateBikeView();
	}

	/// <summary>
	/// The bike's lean, the cockpit's gauges, the cockpit camera, the speed effect and the engine's
	/// pitch.
	/// </summary>
	void UpdateBikeView()
	{
		bike.SetTurning(turn, wheely);

		// Five gears share the speed range; rpm climbs 0 to 1 through each gear.
		float g = Mathf.Clamp01(currentSpeed / maxSpeed) * GEARS;
		int gear = Mathf.Min((int)g, GEARS - 1) + 1;
		float rpm = Mathf.Clamp01(g - (gear - 1));

		if (User.CameraMode == 0 && bike.cockpit != null)
			bike.cockpit.UpdateCock(rpm, currentSpeed, gear);

		// The cockpit camera sits at the bike's start position, leans with the turn and rises with
		// the wheelie.
		Vector3 camPos = bike.camStartPosition + new Vector3(turn * bike.cameraMaxX, wheely * bike.cameraWheelyY, wheely * bike.cameraWheelyZ);
		bikeCamera.Set(camPos, bike.camStartRotation, currentSpeed);
		fxSpeedAir.Set(currentSpeed);

		// Pitches holds (low, high) per gear; gears past its end use the last pair.
		if (bike.engineSound != null && bike.Pitches != null && bike.Pitches.Length > 0)
		{
			Vector2 pitch = bike.Pitches[Mathf.Min(gear, bike.Pitches.Length) - 1];
			bike.engineSound.pitch = Mathf.Lerp(pitch.x, pitch.y, rpm);
		}
	}

	/// <summary>
	/// Moves everything on the road back by RECENTRE_DISTANCE on z. The camera rig is a child of
	/// this object and moves with it.
	/// </summary>
	void RecentreWorld()
	{
		Vector3 back = Vector3.back * RECENTRE_DISTANCE;
		transform.position += back;
		carPool.Shift(back);
		BarrierGenerator.Instance.barrierpool.Shift(back);
		RoadGenerator.Instance.Shift(back);
		if (Helicopter.gameObject.activeSelf)
			Helicopter.position += back;
		if (BikeFollow.gameObject.activeSelf)
			BikeFollow.position += back;
		PlusDistance += RECENTRE_DISTANCE;
	}

	void UpdatePolice()
	{
		if (Helicopter.gameObject.activeSelf)
		{
			// Keeps its place ahead on z and drifts after the bike sideways and in height.
			Vector3 target = transform.position + helicopterOffset;
			Vector3 pos = Vector3.Lerp(Helicopter.position, target, Time.deltaTime * 1.5f);
			pos.z = target.z;
			Helicopter.position = pos;
		}

		if (BikeFollow.gameObject.activeSelf)
		{
			Vector3 pos = BikeFollow.position;
			pos.x = Mathf.Lerp(pos.x, transform.position.x, Time.deltaTime * 2.0f);
			pos.z = transform.position.z - bikeFollowDistance;
			BikeFollow.position = pos;
		}
	}

	void UpdateLightning()
	{
		if (!Lightning.gameObject.activeSelf)
			return;

		lightningTimer -= Time.deltaTime;
		if (lightningTimer <= 0)
		{
			// A short flash, then a few dark seconds.
			Lightning.enabled = !Lightning.enabled;
			lightningTimer = Lightning.enabled ? Random.Range(0.05f, 0.2f) : Random.Range(3.0f, 8.0f);
		}
	}

	void Record()
	{
		recordTimer += Time.deltaTime;
		while (recordTimer >= recordTime)
		{
			recordTimer -= recordTime;
			RecordPosition();
		}
	}

	/// <summary>
	/// Position as (x, z) and the lean the third-person model shows.
	/// </summary>
	void RecordPosition()
	{
		Vector3 lean = new Vector3(bike.maxBikeAngles.x * wheely, bike.maxBikeAngles.y * turn, bike.maxBikeAngles.z * -turn);
		ghostRecord.bps.Add(new BikePosition(new Vector2(transform.position.x, transform.position.z), lean));
	}

	/// <summary>
	/// The multiplayer finish line: saves this ride as a ghost and ends the race.
	/// </summary>
	void Finish()
	{
		finished = true;
		RecordPosition();
		ghostRecord.finishTime = GameLogic.Instance.time;
		GhostData.SaveAppend(ghostRecord);
		if (GhostData.ghostDatas == null)
			GhostData.ghostDatas = new List<GhostData>();
		GhostData.ghostDatas.Add(ghostRecord);
		GhostData.CheckForMaxGhostDatas();
		GameLogic.Instance.StartCoroutine(GameLogic.Instance.OnMultiplayerFinished());
	}

	public float GetDistance()
	{
		return transform.position.z + PlusDistance;
	}

	public CarPool GetCarPool()
	{
		return carPool;
	}

	public bool IsPaused()
	{
		return paused;
	}

	public bool IsFinished()
	{
		return finished;
	}

	public bool IsCrashed()
	{
		return crashed;
	}

	public void Pause(bool pause)
	{
		paused = pause;
		foreach (CarGenerator carGenerator in carGenerators)
			carGenerator.Pause(pause);
		// The ghost waits too, as the race clock does.
		GhostBike ghost = FindObjectOfType<GhostBike>();
		if (ghost != null)
			ghost.enabled = !pause;

		if (bike.engineSound != null)
		{
			if (pause)
				bike.engineSound.Stop();
			else if (User.SoundEnabled && !crashed && !finished)
				bike.engineSound.Play();
		}
	}

	public void SoundStop()
	{
		if (bike.engineSound != null)
			bike.engineSound.Stop();
		PoliceRadio.Stop();
	}

	/// <summary>
	/// Refreshes the mission arrows of the cars on the road.
	/// </summary>
	public void InitMissions()
	{
		foreach (Car car in carPool.GetActiveCars())
			car.InitMission();
	}

	public void EnableHelicopter()
	{
		Helicopter.gameObject.SetActive(true);
		// Flies in from high ahead.
		Helicopter.position = transform.position + helicopterOffset + new Vector3(0.0f, 20.0f, 40.0f);
	}

	/// <summary>
	/// Plays the crash; then in multiplayer the rider goes on from where he fell, and otherwise the
	/// revive is offered for REVIVE_CASH_COST unless noReviveOffer or both revives are used. Ends when
	/// the rider rides again (GameLogic.wasRevived set) or the run is over.
	/// </summary>
	public IEnumerator Die(bool noReviveOffer)
	{
		crashed = true;
		float crashSpeed = currentSpeed;
		currentSpeed = 0;
		turn = 0;
		wheely = 0;
		nearMisses.Clear();
		if (bike.engineSound != null)
			bike.engineSound.Stop();

		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.Game_Crash_02, 1);
		yield return bikeCamera.StartCoroutine(bikeCamera.OnDied(crashSpeed));

		if (User.GameMode == eGameMode.Multiplayer)
		{
			// A crash in a ghost race costs only the time it took.
			Restart();
			GameLogic.wasRevived = true;
			yield break;
		}

		if (noReviveOffer || revivesMade >= GameLogic.REVIVE_CASH_COST.Length)
			yield break;

		int price = GameLogic.REVIVE_CASH_COST[revivesMade];
		// 0 while the player has not answered, 1 yes, 2 no.
		int answer = 0;
		GUI2D.Instance.CloseGUI(GUI2D.Instance.Hud);
		yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.ShowYesNoGUI(
			string.Format(Localization.Localize("POPUP_revive"), Util.FormatCash(price)),
			Localization.Localize("BUTTON_yes"),
			Localization.Localize("BUTTON_no"),
			() => { answer = 1; },
			() => { answer = 2; }));

		while (answer == 0)
			yield return 0;

		// Without enough cash the run ends as if the player said no.
		if (answer == 1 && User.SpendCash(price))
		{
			revivesMade++;
			GameLogic.wasRevived = true;
			Restart();
			HUD.needCounter = true;
			GUI2D.Instance.OpenGUI(GUI2D.eID.hud);
		}
	}

	/// <summary>
	/// After a crash: clears the traffic and the roadblock, puts the camera back and the bike on its
	/// lane at half its top speed.
	/// </summary>
	void Restart()
	{
		foreach (CarGenerator carGenerator in carGenerators)
			carGenerator.Restart();
		BarrierGenerator.Instance.Restart();
		bikeCamera.Restart();
		bikeCamera.transform.localPosition = cameraLocalPosition;
		bikeCamera.transform.localRotation = cameraLocalRotation;
		CameraLogic.Instance.OnRevive();

		currentSpeed = maxSpeed * 0.5f;
		nearMisses.Clear();
		crashed = false;

		if (bike.engineSound != null && User.SoundEnabled)
			bike.engineSound.Play();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name == "nearmiss" && !nearMisses.Contains(other.gameObject))
			nearMisses.Add(other.gameObject);
	}

	/// <summary>
	/// Leaving a car's nearmiss box without a crash is a near miss, counted once: the box is switched
	/// off until the car is reused (Car.ReInit).
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		GameObject go = other.gameObject;
		if (!nearMisses.Remove(go))
			return;
		if (crashed || !go.activeInHierarchy)
			return;

		Car car = FindInParents<Car>(go.transform);
		if (car == null)
			return;

		GameLogic.Instance.OnNearMiss(car.carType, car.carColor);
		go.SetActive(false);
	}

	/// <summary>
	/// Hitting a car's body or a roadblock ends the ride once.
	/// </summary>
	void OnCollisionEnter(Collision collision)
	{
		if (crashed || finished || paused)
			return;

		Collider other = collision.collider;
		if (other == null || other.isTrigger)
			return;

		Component hit = FindInParents<Car>(other.transform);
		if (hit == null)
			hit = FindInParents<Barrier>(other.transform);
		if (hit == null)
			return;

		crashed = true;
		GameLogic.Instance.StartCoroutine(GameLogic.Instance.OnDie(hit.gameObject.name));
	}

	static T FindInParents<T>(Transform t) where T : Component
	{
		while (t != null)
		{
			T c = t.GetComponent<T>();
			if (c != null)
				return c;
			t = t.parent;
		}
		return null;
	}
}
