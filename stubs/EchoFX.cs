// Stand-in for the Echo FX plug-in (a renderer): an object's echo alpha, animated in the loop.
using System.Collections;
using UnityEngine;

public class EchoGameObject : MonoBehaviour
{
    public float echoAlpha = 1f;
}

public class EchoFXEvent
{
    public static EchoFXEvent Animate_echoAlpha(EchoGameObject target, float from, float to, float seconds)
    {
        target.StartCoroutine(Run(target, from, to, seconds));
        return new EchoFXEvent();
    }

    static IEnumerator Run(EchoGameObject target, float from, float to, float seconds)
    {
        for (float t = 0; t < seconds; t += Time.deltaTime)
        {
            target.echoAlpha = from + (to - from) * t / seconds;
            yield return null;
        }
        target.echoAlpha = to;
    }
}
