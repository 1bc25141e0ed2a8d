/*
 * Calls the inherited Send once Unity reports that this renderer is no longer seen by any camera.
 */
using UnityEngine;

namespace Gamekit3D.GameCommands
{
    public class SendOnBecameInvisible : SendGameCommand
    {
        void OnBecameInvisible()
        {
            Send();
        }
    }
}
