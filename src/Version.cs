/*
 * Writes a fixed version label into the attached text mesh once at start.
 */
using System;
using UnityEngine;

public class Version : MonoBehaviour
{
	private tk2dTextMesh _text;

	private void Start()
	{
		_text = GetComponent<tk2dTextMesh>();
		_text.text = "v.1.2.4.112";
		_text.Commit();
	}
}
