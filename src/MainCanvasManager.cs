/*
 * Awake stores this as Instance so other code can reach its LobbyNetwork.
 */
using UnityEngine;

public class MainCanvasManager : MonoBehaviour
{
	public static MainCanvasManager Instance;

	[SerializeField]
	private LobbyNetwork _lobbyNetwork;
	public LobbyNetwork LobbyNetwork
	{
		get { return _lobbyNetwork; }
	}

	void Awake()
	{
		Instance = this;
	}
}
