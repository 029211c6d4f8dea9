/*
 * Replays a recorded ghost run from ghostData.bps, a list of samples taken once every
 * BikeController.recordTime. Update advances the elapsed time within the current segment and steps
 * the sample index forward. Each step Hermite-interpolates the position between two samples and
 * lerps the rotation. The 2D sample position (x, y) maps to world (x, z). SetGhostData must run
 * before Start, because Start reads the sample count.
 */
using UnityEngine;
using System.Linq;

public class GhostBike : MonoBehaviour
{
    [HideInInspector] public GhostData ghostData;
    public Transform bike;
    public Transform[] wheels;
	public Renderer renderer;
    private int currentBpsIndex;
    private float elapsedTime; //前間ブロックの消化開始時間からの経過時間
    private float fullElapsedTime;
    private int bpsCount;
    
    public void SetGhostData(GhostData gd)
    {
        ghostData = gd;
    }

	void Start ()
    {
        var speed = BikeDatas.GetBikeDataByID(BikeController.Instance.bike.bikeType).MaxSpeed[User.GetBikeLevel(BikeController.Instance.bike.bikeType, eUpgrade.speed)];
        // Playback starts at sample 3, so the first three segments are never shown.
        currentBpsIndex = 3;
        elapsedTime = 0.0f;
        bpsCount = ghostData.bps.Count;
	}
	
	void Update ()
    {
        // The index must leave index+1 valid. With 10 samples, playback stops after index 8, and
        // the ghost freezes in its last pose.
        if (currentBpsIndex > bpsCount - 2)
            return;

        elapsedTime += Time.deltaTime;
        UpdatePosition(); // ゴーストの座標更新
        UpdateRotation(); // ゴーストの向き
        // At most one sample is advanced per frame, and the leftover time carries into the next
        // segment.
        if (elapsedTime >= BikeController.recordTime)
        {
            elapsedTime -= BikeController.recordTime;
            currentBpsIndex++;
        }
    }

    /// <summary>
    /// ゴースト自機の座標更新
    /// </summary>
    private void UpdatePosition()
    {
        //現在のブロック時間内経過時間から求めた割合と姿勢から算出座標の値を更新
        var prev = currentBpsIndex == 0 ? Vector2.zero : ghostData.bps[currentBpsIndex - 1].pos;
        var pos1 = ghostData.bps[currentBpsIndex]     .pos;
        var pos2 = ghostData.bps[currentBpsIndex + 1] .pos;
        // The outgoing tangent sample is clamped to the last one.
        var next = ghostData.bps[Mathf.Min(currentBpsIndex + 2, bpsCount - 1)].pos;

        //ゴーストタイムアップ【＝ピットイン】中はモデル（ゴースト）をバギー側で見れないので転置しておく
        fullElapsedTime += Time.deltaTime;
        // For the first 10 s of playback, all four points are blended in from x = 5 and lifted in
        // y. At 5 s, x is halfway to the recorded value and y is raised by 2.5.
        if (fullElapsedTime < 10.0f)
        {
            //座標値を移動させる
            float p = fullElapsedTime / 10.0f;
            prev.x = Mathf.Lerp(5, prev.x, p);
            pos1.x = Mathf.Lerp(5, pos1.x, p);
            pos2.x = Mathf.Lerp(5, pos2.x, p);
            next.x = Mathf.Lerp(5, next.x, p);

            prev.y += Mathf.Lerp(5, 0, p);
            pos1.y += Mathf.Lerp(5, 0, p);
            pos2.y += Mathf.Lerp(5, 0, p);
            next.y += Mathf.Lerp(5, 0, p);
        }

        // The tangents come from neighbouring samples: the incoming tangent is pos1 − prev and the
        // outgoing tangent is next − pos2.
        var speed1 = pos1 - prev;
        var speed2 = next - pos2;
        
        //現在のブロックの経過割合
        var percent = elapsedTime / BikeController.recordTime;

        var v = Util.Hermite(pos1, speed1, pos2, speed2, percent);
        // The sample's y becomes world z, and the ghost is then placed at height 0.
        v.z = v.y;
        v.y = 0;
        transform.position = v;

        // ゴーストの車輪をうまく地面に付けるための調整
        float rendBeforeAdjustMin = renderer.bounds.min.y;
        // The ghost is only lifted, so that its lowest rendered point rests at y = 0. It is never
        // pushed down.
        if (rendBeforeAdjustMin < 0.0f)
        {
            transform.Translate(0.0f, -rendBeforeAdjustMin, 0.0f);
        }
    }

    //姿勢
    /// <summary>
    /// ゴースト自機の姿勢更新
    /// </summary>
    private void UpdateRotation()
    {
        var rot1= ghostData.bps[currentBpsIndex]    .rot;
        var rot2= ghostData.bps[currentBpsIndex + 1].rot;
        var percent = elapsedTime / BikeController.recordTime;
        transform.rotation	= Quaternion.Lerp(Quaternion.Euler(rot1), Quaternion.Euler(rot2), percent);
        var pos1			= ghostData.bps[currentBpsIndex]    .pos;
        var pos2			= ghostData.bps[currentBpsIndex + 1].pos;
        // Wheel spin is proportional to the change in sample y, which is world z, over one
        // recording interval, multiplied by 100.
        float speed			= (pos2.y - pos1.y) / BikeController.recordTime;

        //自機の車輪回転
        foreach (var wheel in wheels)
            wheel.Rotate(Vector3.left, Time.deltaTime * speed * 100f);
    }

    /// <summary>
    /// アタックした記録
    /// </summary>
    /// <returns>ゴールタイム</returns>
    public float GetFinishTime()
    {
        // The value is read straight from the ghost data, so SetGhostData must have been called.
        return ghostData.finishTime;
    }
}
