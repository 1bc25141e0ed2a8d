// Stand-in for Photon PUN classic: PhotonView and what goes with it (Photon.MonoBehaviour, PunRPC, PhotonTargets,
// PhotonStream, PhotonMessageInfo). A view's viewID is set by the scene builder, the same on every client; RPCs
// and the observed components' OnPhotonSerializeView data go through PhotonNetwork to the other clients' views
// with that ID.
using System.Collections.Generic;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

[System.AttributeUsage(System.AttributeTargets.Method)]
public class PunRPC : System.Attribute
{
}

public enum PhotonTargets
{
	All,
	Others,
	MasterClient
}

public class PhotonView : Photon.MonoBehaviour
{
	public int viewID;
	/// <summary>Components whose OnPhotonSerializeView the owner sends to the others about ten times a second.</summary>
	public List<Component> ObservedComponents = new List<Component>();

	/// <summary>The owning actor: 0 for a scene view nobody has taken over (the master client's).</summary>
	public int ownerId { get { return PhotonNetwork.OwnerOf(viewID); } }

	public bool isMine { get { return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; } }

	public PhotonPlayer owner { get { return ownerId == 0 ? PhotonNetwork.masterClient : PhotonNetwork.Find(ownerId); } }

	/// <summary>All runs here at once and goes to the others; MasterClient runs here when this client is the master.</summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		PhotonNetwork.Rpc(this, methodName, target, parameters);
	}

	/// <summary>Takes the view over at once and tells the room.</summary>
	public void RequestOwnership()
	{
		PhotonNetwork.TakeOver(viewID);
	}
}

public class PhotonStream
{
	internal List<object> data = new List<object>();
	int next;

	internal PhotonStream(bool write, List<object> received)
	{
		isWriting = write;
		if (received != null)
		{
			data = received;
		}
	}

	public bool isWriting { get; private set; }
	public bool isReading { get { return !isWriting; } }

	public void SendNext(object value)
	{
		data.Add(value);
	}

	public object ReceiveNext()
	{
		return data[next++];
	}
}

public class PhotonMessageInfo
{
	public PhotonPlayer sender { get; private set; }
	public PhotonView photonView { get; private set; }

	internal PhotonMessageInfo(PhotonPlayer sender, PhotonView view)
	{
		this.sender = sender;
		photonView = view;
	}
}
