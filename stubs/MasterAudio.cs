// Stand-in for the Master Audio plug-in (an audio device): MasterAudio and PlaylistController
// print what plays; the playlist keeps its volume and clip.
using UnityEngine;

public static class MasterAudio
{
    public static bool PlaySound3DAtTransformAndForget(string sType, Transform sourceTrans, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null)
    {
        Debug.Log("MasterAudio: " + sType + " at " + sourceTrans.name);
        return true;
    }

    public static bool PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChaining = false, bool isSingleSubscribedPlay = false)
    {
        Debug.Log("MasterAudio: " + sType + (variationName != null ? " (" + variationName + ")" : "") + (delaySoundTime > 0 ? " after " + delaySoundTime + " s" : ""));
        return true;
    }

    public static void StopMixer() => Debug.Log("MasterAudio: all sounds stopped");
}

public class PlaylistController : MonoBehaviour
{
    public float volume = 1f;
    public string clip = "";

    /// <summary>
    /// fadeTime is ignored: the volume is set at once, where Master Audio's playlist fades to it
    /// over that time.
    /// </summary>
    public void FadeToVolume(float targetVolume, float fadeTime)
    {
        volume = targetVolume;
        Debug.Log("Playlist: volume " + targetVolume);
    }

    public void TriggerPlaylistClip(string clipName)
    {
        clip = clipName;
        Debug.Log("Playlist: " + clipName);
    }
}
