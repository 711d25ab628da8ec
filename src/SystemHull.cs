using UnityEngine;

/// <summary>
/// Shows hull integrity as a whole percent, with any fraction cut off, so 87.9 shows "87%".
/// </summary>
public class SystemHull : MonoBehaviour {

	private Submarine _submarine;
	private tk2dTextMesh _text;
	
	// Use this for initialization
	void Start () 
	{
		_submarine = GameObject.Find ("us_balao").GetComponent<Submarine>();
		_text = GetComponent<tk2dTextMesh>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		int hull = (int)_submarine.getHullPercent();
		_text.text = hull.ToString() + "%";
		// The text mesh does not redraw until Commit is called.
		_text.Commit();
	}
}
