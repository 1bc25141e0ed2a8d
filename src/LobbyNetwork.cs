/*
 * Connects to Photon under the login name, joins the default lobby, creates rooms from the panel's
 * choices and joins listed ones. Each room-list update rebuilds the rows under contentPanel, and
 * joining a room loads the scene that its theloai property names. Refusals and failures show a
 * notice for three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class LobbyNetwork : MonoBehaviour
{
	// The room the player will create: picked on the create-room panel's buttons.
	public string theloai = "cotuong";
	public string muccuoc = "100";
	public string thoigian = "10"; // minutes a side on the chess clock
	public Text thongbao;
	public Transform contentPanel;
	[SerializeField]
	private GameObject _roomListingPrefab;
	private List<GameObject> listphong = new List<GameObject>();

	void Start()
	{
		// Clients in a room follow the scene the master loads.
		PhotonNetwork.automaticallySyncScene = true;
		PhotonNetwork.playerName = fb_crip.id_namelogin;
		// Coming back here while still connected only rejoins the lobby; a fresh connection joins
		// it in OnConnectedToMaster.
		if (!PhotonNetwork.connected)
		{
			PhotonNetwork.ConnectUsingSettings("1.0");
		}
		else if (!PhotonNetwork.insideLobby)
		{
			PhotonNetwork.JoinLobby(TypedLobby.Default);
		}
	}

	void OnConnectedToMaster()
	{
		PhotonNetwork.JoinLobby(TypedLobby.Default);
	}

	public void chon_loai(string loai)
	{
		theloai = loai;
	}
	public void chon_cuoc(string cuoc)
	{
		muccuoc = cuoc;
	}

	public void OnClickCreateRoom()
	{
		// Chess seats two players and lets others watch; the card games seat four.
		byte max = 4;
		if (theloai == "cotuong" || theloai == "coup")
		{
			max = 10;
		}
		RoomOptions roomOptions = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = max };
		roomOptions.CustomRoomProperties = new Hashtable() { { "muccuoc", muccuoc }, { "theloai", theloai }, { "showname", fb_crip.fb_login }, { "thoigian", thoigian }, { "listid", string.Empty } };
		// Only the properties listed here reach the lobby's room list, where
		// OnReceivedRoomListUpdate reads them.
		roomOptions.CustomRoomPropertiesForLobby = new string[] { "muccuoc", "theloai", "showname", "thoigian", "listid" };
		// The name is the login name plus a random number below 100000, so a name already in use
		// makes creation fail and OnPhotonCreateRoomFailed shows its notice.
		PhotonNetwork.CreateRoom(fb_crip.id_namelogin + "_" + Random.Range(0, 100000), roomOptions, TypedLobby.Default);
	}

	public void OnClickJoinRoom_thumoi(string roomName, string loai, string muccuoc, int max, int online)
	{
		// The counts are the caller's and can be out of date; a join the server refuses reaches
		// OnPhotonJoinRoomFailed and shows the same notice.
		if (online >= max)
		{
			thong_bao("Phòng đã đầy");
			return;
		}
		PhotonNetwork.JoinRoom(roomName);
	}

	void OnJoinedRoom()
	{
		PhotonNetwork.LoadLevel(PhotonNetwork.room.CustomProperties["theloai"].ToString());
	}

	void OnPhotonJoinRoomFailed(object[] codeAndMsg)
	{
		thong_bao("Phòng đã đầy");
	}

	void OnPhotonCreateRoomFailed(object[] codeAndMsg)
	{
		thong_bao("Không tạo được phòng");
	}

	void OnReceivedRoomListUpdate()
	{
		// Every update rebuilds from scratch: the old rows are destroyed and forgotten before one
		// row per room is made.
		foreach (GameObject phong in listphong)
		{
			Destroy(phong);
		}
		listphong.Clear();
		foreach (RoomInfo room in PhotonNetwork.GetRoomList())
		{
			GameObject roomListingObj = Instantiate(_roomListingPrefab);
			roomListingObj.transform.SetParent(contentPanel, false);
			listphong.Add(roomListingObj);
			thumoi_listing roomListing = roomListingObj.GetComponent<thumoi_listing>();
			roomListing.Setsonguoi_max(room.PlayerCount + "/" + room.MaxPlayers);
			roomListing.Setmuccuoc(room.CustomProperties["muccuoc"].ToString());
			roomListing.Setloai(room.CustomProperties["theloai"].ToString());
			roomListing.Setromnameshow(room.CustomProperties["showname"].ToString());
			roomListing.SetRoomNameText(room.Name);
			roomListing.songuoi_toida(room.MaxPlayers);
			roomListing.songuoi_online(room.PlayerCount);
		}
	}

	void thong_bao(string text)
	{
		DoozyUI.UIManager.ShowUiElement("thongbao", "Example 1 - SimpleScene");
		thongbao.text = text;
		StartCoroutine(an_tt());
	}
	IEnumerator an_tt()
	{
		yield return new WaitForSeconds(3f);
		DoozyUI.UIManager.HideUiElement("thongbao", "Example 1 - SimpleScene");
	}
}
