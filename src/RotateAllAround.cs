/*
 * Spins its object about local Z by rotateSpeed degrees each physics step.
 */
using UnityEngine;

public class RotateAllAround : MonoBehaviour {

public float rotateSpeed = 3f;

	void Awake(){
	}

	void FixedUpdate () {
		transform.Rotate(Vector3.forward, rotateSpeed);
	}

}
