using UnityEngine;
using UnityEngine.UI;

public class CurrentRoomCanvas : MonoBehaviour
{

	/// <summary>
	/// Start-button handler. It switches every client to scene 1 while leaving the room open.
	/// </summary>
	public void OnClickStartSync()
	{
		if (!PhotonNetwork.isMasterClient)
		{
			return; // only the master client can start a match (because we ned to LoadLevel and sync it for all others)
		}
		
		PhotonNetwork.LoadLevel(1);
	}

	/// <summary>
	/// Like OnClickStartSync, but it closes and hides the room first, so no player can join or find
	/// it after the match starts.
	/// </summary>
	public void OnClickStartDelayed()
	{
		if (!PhotonNetwork.isMasterClient)
		{
			return; // only the master client can start a match (because we ned to LoadLevel and sync it for all others)
		}
		
		// to give the others a chance to join a room after the match starts, we can block that by setting room properties:
		PhotonNetwork.room.IsOpen = false;
		PhotonNetwork.room.IsVisible = false;
		
		PhotonNetwork.LoadLevel(1);
	}
}
