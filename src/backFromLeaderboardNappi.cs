/*
 * A click raises the static OnBackFromLeaderboard event, and does nothing when no listener is
 * subscribed.
 */
using UnityEngine;

/// <summary>
/// Returns from the leaderboard.
/// </summary>
public class backFromLeaderboardNappi : MonoBehaviour
{
	public delegate void BackFromLeaderboard();
	public static event BackFromLeaderboard OnBackFromLeaderboard;

	void OnClick()
	{
		if (OnBackFromLeaderboard != null)
		{
			OnBackFromLeaderboard();
		}
	}
}
