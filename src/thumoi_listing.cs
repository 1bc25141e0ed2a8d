/*
 * One invitation entry in a room list: setters fill in the room name, player counts, stake and
 * game type, and the button passes those stored values to LobbyNetwork.OnClickJoinRoom_thumoi.
 * bothu removes the entry, and OnDestroy clears the button's listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class thumoi_listing : MonoBehaviour
{
    public string loai;
    [SerializeField]
    private Text _roomNameText;
    public Text songuoi_max;
    public Text muccuoc;
    public Text theloai;
    public GameObject anh;
    public GameObject gio;
    public Button button;
    string cuoc;
    public int max_play;
    public int so_online;


    private Text RoomNameText
    {
        get { return _roomNameText; }
    }
    public string RoomName { get; private set; }
    public bool Updated { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        GameObject lobbyObj = MainCanvasManager.Instance.LobbyNetwork.gameObject ;
        // With no lobby object the button gets no listener and clicking it does nothing.
        if (lobbyObj == null) { return; }
        LobbyNetwork lobbyNetwork = lobbyObj.GetComponent<LobbyNetwork>();
        button.onClick.AddListener(() =>
        {
            // The lambda reads the fields at click time, so setters called after Start still take
            // effect.
            lobbyNetwork.OnClickJoinRoom_thumoi(RoomName,loai,cuoc,max_play,so_online);
        });
    }


    public void bothu() 
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        button.onClick.RemoveAllListeners();
    }


    public void SetRoomNameText(string text)
    {
        // RoomName is the value used for joining, kept apart from the displayed text set by
        // Setromnameshow.
        RoomName = text;
    }
    public void Setromnameshow(string text)
    {
        RoomNameText.text = text;
    }

    public void Setsonguoi_max(string text)
    {
        songuoi_max.text = text;
    }
    public void Setmuccuoc(string text)
    {
        muccuoc.text ="$:"+ text;
        // cuoc keeps the raw stake, without the "$:" prefix, for the join call.
        cuoc = text;
    }
    public void songuoi_toida(int sg)
    {
        max_play = sg;
    }
    public void songuoi_online(int sg)
    {
        so_online = sg;
    }
    public void Setloai(string text)
    {
        loai = text;
        // tienlen and cao show anh; every other type shows gio instead. A type not matched below
        // leaves theloai's text unchanged.
        if (loai == "tienlen" || loai == "cao") 
        {
            anh.SetActive(true);
            gio.SetActive(false);
        }
        else 
        {
            anh.SetActive(false);
            gio.SetActive(true);
        }
        if (loai == "tienlen") 
        {
            theloai.text = "Tiến Lên";
        }
        if (loai == "cao")
        {
            theloai.text = "Bài Cào";
        }
        if (loai == "cotuong")
        {
            theloai.text = "Cờ Tướng";
        }
        if (loai == "coup")
        {
            theloai.text = "Cờ Úp";
        }

    }
}
