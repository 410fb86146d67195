/*
 * A component holding two static flags and no behaviour.
 */
using UnityEngine;

public class GarageBlink : MonoBehaviour
{
	public static bool bGarage1;
	public static bool bGarage2;
}
