/*
 * Logs one debug message on press and another on release.
 */
using UnityEngine;

public class throwImage : MonoBehaviour {

	void OnPress(bool pressed)
	{
		if(pressed == true)
		{
			Debug.Log("alas");
		}
		else if(pressed == false)
		{
			Debug.Log("ylös");
		}
	}
}
