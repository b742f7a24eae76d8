/*
 * Holds only static flags and a counter, which outlive scene loads.
 */
using UnityEngine;

public class HeroController : MonoBehaviour
{
	public static int carcount;
	public static bool islevelcomplete;
	public static bool isBomb;
	public static bool isGirlHold;
}
