/*
 * Asks Photon to move this view's ownership to the local player, unless the local player already
 * owns it.
 */
using UnityEngine;
using Photon;
public class change_view : Photon.MonoBehaviour
{
    public void doi_mine()
    {
        
        if (photonView.ownerId != PhotonNetwork.player.ID)
        {
            
            photonView.RequestOwnership();
        }

    }


}
