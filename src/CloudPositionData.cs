/*
 * Plain holder for three Vector3 positions and two float values, each starting at zero.
 */
using UnityEngine;

public class CloudPositionData{
	public Vector3 start = Vector3.zero;
	public Vector3 leftPosition = Vector3.zero;
	public Vector3 rightPosition = Vector3.zero;
	public float startDual = 0;
	public float dual = 0;
}
