/*
 * Per-barrier data; BarrierGenerator derives its removal distance from length plus 40.
 */
using UnityEngine;

public class Barrier : MonoBehaviour
{
	public int		difficulty;
	public float	length = 100;
}
