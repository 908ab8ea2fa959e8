/*
 * Per-fruit data: the spawner reads the start delay and frequency curve, and the recycler reads
 * the type and break colour.
 */
using UnityEngine;

public class FruitProperty : MonoBehaviour
{
	public FruitType type;
	public AnimationCurve freqCurve;
	public float delay;
	public int points;
	public int life;
	public Color fxBreakColor;
}
