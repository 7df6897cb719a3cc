/*
 * On start, asks EchoFXEvent to animate this object's echo alpha from 0.5 to 1.
 */
using UnityEngine;

public class playerShader : EchoGameObject {

	void Start () {
		Alpha (0.5f,1f);
	}
	void Alpha(float alpha,float newAlpha)
	{
		EchoFXEvent newFx = EchoFXEvent.Animate_echoAlpha(this, alpha, newAlpha, 0.5f);
	}
}
