/*
 * Empty component: Start and Update have no body.
 */
using UnityEngine;

public class CameraRotator : MonoBehaviour {

	private void Start () {
		
	}

	private void Update () {
		
	}

}
