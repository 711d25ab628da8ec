using UnityEngine;

public class OceanLeft : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	    _submarine = GameObject.Find("us_balao").GetComponent<Submarine>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Stays 530 units along +z from the submarine, at a fixed height of -0.1 and with zero
		// rotation.
		transform.position = new Vector3(_submarine.transform.position.x, -0.1f, _submarine.transform.position.z + 530);
		transform.eulerAngles = new Vector3(0, 0, 0);
	}

    private Submarine _submarine = null;
}
