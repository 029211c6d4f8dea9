/*
 * Bends the road at random: over each 200-unit segment of bike distance, it blends the previous
 * target offset toward a new one and writes the result to RoadControll.Direction. Init requires a
 * "Game" object that holds a RoadControll.
 */
using UnityEngine;

public class RoadCurve : MonoBehaviour {

	private const float eMinParticleGenDist = 100f;

	private Vector4 roadCurve1, roadCurve2;
	private float roadCurveStartedDistance;
	private bool isRoadCurving;
	private RoadControll roadControll;
	private float distance;
	private Road lastActivatedRoad;
	
	// Use this for initialization
	void Awake () {
		Init();
	}

	public void Init(){
		roadControll = GameObject.Find("Game").GetComponent<RoadControll>();
		roadCurve1 = roadCurve2 = Vector4.zero;
		roadCurveStartedDistance = 0f;
		isRoadCurving = false;
		roadControll.Direction = roadCurve1;
	}
	
	public void SetDistanceTaken(float d){
		distance = BikeController.Instance.GetDistance();
		// 200m road
		if(distance - roadCurveStartedDistance > 200.0f){
			roadCurve1 = roadCurve2;
			// While curving, each segment has a 25% chance to straighten. While straight, it has a
			// 20% chance of a random bend, which counts as curving only if |x| > 0.5.
			if(isRoadCurving){
				if(Random.value < 0.25f)
				{
					roadCurve2 = Vector4.zero;
					isRoadCurving = false;
				}
			}else{
				if(Random.value < 0.2f)
				{
					roadCurve2 = new Vector4(Random.Range(-3.0f, 3.0f), Random.Range(-2.0f, 2.0f), 0, 0);
					isRoadCurving = Mathf.Abs(roadCurve2.x) > 0.5f;
				}
			}
			roadCurveStartedDistance = distance;
		}
		// With a segment start of 400 and a distance of 500, t is 0.5, halfway between the two
		// targets.
		roadControll.Direction = Vector4.Lerp(roadCurve1, roadCurve2, (distance - roadCurveStartedDistance) / 200.0f);
	}
}
