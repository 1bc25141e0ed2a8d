/*
 * Builds a list of room entries from the Photon room list. It keeps only rooms whose
 * comma-separated "listid" property contains the logged-in id held in fb_crip.id_namelogin.
 * OnReceivedRoomListUpdate first destroys every object tagged "thumoi" and clears the button list.
 * It then calls RoomReceived for each match, which instantiates the prefab under this object and
 * fills its thumoi_listing from the room's custom properties.
 */
using UnityEngine;

using System.Collections.Generic;

using ExitGames.Client.Photon;



public class groupthumoi : MonoBehaviour

{

    [SerializeField]

    private GameObject _roomListingPrefab;

    public string test;

    /// <summary>
    /// Holds the thumoi_listing of each entry created since the last RemoveButtons call.
    /// </summary>
    private List<thumoi_listing> _roomListingButtons = new List<thumoi_listing>();

    /// <summary>
    /// Overwritten for every room, so after an update it holds the last room's value.
    /// </summary>
    public string listid = string.Empty;

    private GameObject RoomListingPrefab

    {

        get { return _roomListingPrefab; }

    }



    private List<thumoi_listing> RoomListingButtons

    {

        get { return _roomListingButtons; }

    }

    


    public void OnReceivedRoomListUpdate()

    {

        RoomInfo[] rooms = PhotonNetwork.GetRoomList();
        RemoveButtons();
        foreach (RoomInfo room in rooms)
        {



            listid = room.CustomProperties["listid"].ToString();
            string theloai = room.CustomProperties["theloai"].ToString();


            if (listid != string.Empty)
            {
                string[] ds_id = listid.Split(',');

                // Index 0 is skipped: ",42,7" splits into "", "42" and "7", and only "42" and "7"
                // are compared. An id listed twice produces two entries for the same room.
                for (int k = 1; k < ds_id.Length; k++)
                {


                    if (ds_id[k] == fb_crip.id_namelogin)
                    {
                        RoomReceived(room);
                        test = ds_id[k];

                    }
                }
            }
        }

    }



    private void RemoveButtons()

    {
        
        // Finds every active object tagged "thumoi" in the scene, not only this object's children;
        // Destroy takes effect at the end of the frame.
        GameObject[] listthumoi=GameObject.FindGameObjectsWithTag("thumoi");

        foreach(GameObject thumoi in listthumoi)
        {
            Destroy(thumoi);
        }
        RoomListingButtons.Clear();

    }



    private void RoomReceived(RoomInfo room)

    {

        GameObject roomListingObj = Instantiate(RoomListingPrefab);

        // Passing false keeps the prefab's local position, rotation and scale under the new parent
        // instead of its world position.
        roomListingObj.transform.SetParent(transform, false);



        thumoi_listing roomListing = roomListingObj.GetComponent<thumoi_listing>();

        RoomListingButtons.Add(roomListing);

        string romnameshow = room.CustomProperties["showname"].ToString();
        string theloai = room.CustomProperties["theloai"].ToString();
        string muccuoc = room.CustomProperties["muccuoc"].ToString();
        string tgian = room.CustomProperties["thoigian"].ToString();
        int max_play = room.MaxPlayers;

        string songuoimax = string.Empty;

        // For "tienlen" and "cao" the label is the player limit, with 2 shown as "Solo"; other
        // types show the "thoigian" property instead.
        if(theloai == "tienlen" || theloai == "cao")
        {
            if (max_play == 2)
            {
                songuoimax = "Solo";
            }
            else
            {
                songuoimax = max_play.ToString();
            }
            roomListing.Setsonguoi_max(songuoimax);
        }
        else
        {
            roomListing.Setsonguoi_max(tgian);
        }
        roomListing.Setmuccuoc(muccuoc);
        roomListing.Setloai(theloai);
        roomListing.Setromnameshow(romnameshow);

        roomListing.SetRoomNameText(room.Name);
        roomListing.songuoi_toida(max_play);
        roomListing.songuoi_online(room.PlayerCount);
    }



}
