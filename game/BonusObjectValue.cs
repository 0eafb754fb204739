/*
 * Holds one bonus pick item's prize and whether it is shown.
 */
using UnityEngine;

[System.Serializable]
public class BonusObjectValue : MonoBehaviour
{
	public float Value;
	public bool displayValue;
}
