using UnityEngine;

/// <summary>
/// Removes local user from current match (on button command).
/// Loads scene 0, which also cleans up.
/// </summary>
public class LeaveCurrentMatch : MonoBehaviour {

	public void OnClick_LeaveMatch()
	{
		// Scene 0 is requested right after the leave call, without waiting for OnLeftRoom.
		PhotonNetwork.LeaveRoom(true);
		PhotonNetwork.LoadLevel(0);
	}
}
