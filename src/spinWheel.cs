using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The body is empty, yet Unity still invokes Update each frame while enabled.
/// </summary>
[System.Serializable]
public class spinWheel : MonoBehaviour
{
	// Update is called once per frame
	public void Update ()
	{
	}
}
