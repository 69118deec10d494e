/*
 * A component holding one public number, a racer's total health.
 */
using UnityEngine;

public class RacerControl : MonoBehaviour
{
	public float totalHealth;
}
