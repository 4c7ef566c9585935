// Stand-in for Photon PUN's MonoBehaviourPun and MonoBehaviourPunCallbacks: script bases with photonView and the network callbacks.
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public class MonoBehaviourPun : MonoBehaviour
    {
        private PhotonView photonViewCache;

        // The PhotonView on the same GameObject, looked up once.
        public PhotonView photonView
        {
            get
            {
                if (photonViewCache == null)
                {
                    photonViewCache = GetComponent<PhotonView>();
                }
                return photonViewCache;
            }
        }
    }

    // Gets PhotonNetwork's callbacks while enabled. A subclass that overrides OnEnable without
    // calling base is never registered and gets none.
    public class MonoBehaviourPunCallbacks : MonoBehaviourPun, IInRoomCallbacks
    {
        public virtual void OnEnable()
        {
            PhotonNetwork.AddCallbackTarget(this);
        }

        public virtual void OnDisable()
        {
            PhotonNetwork.RemoveCallbackTarget(this);
        }

        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnDisconnected(DisconnectCause cause)
        {
        }

        public virtual void OnLeftRoom()
        {
        }

        public virtual void OnPlayerEnteredRoom(Player newPlayer)
        {
        }

        public virtual void OnPlayerLeftRoom(Player otherPlayer)
        {
        }
    }
}
