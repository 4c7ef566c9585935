// Stand-in for Photon PUN's small types: RpcTarget, ViewSynchronization, PunRPC, IPunObservable, PhotonStream, PhotonMessageInfo, IPunPrefabPool.
using System;
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    public enum RpcTarget
    {
        All,
        Others,
        AllBuffered,
        OthersBuffered,
        AllViaServer
    }

    public enum ViewSynchronization
    {
        Off,
        ReliableDeltaCompressed,
        Unreliable,
        UnreliableOnChange
    }

    // Marks a method PhotonView.RPC may call.
    [AttributeUsage(AttributeTargets.Method)]
    public class PunRPC : Attribute
    {
    }

    public interface IPunObservable
    {
        void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
    }

    // Makes and removes the objects PhotonNetwork.Instantiate asks for (set by the host).
    // Instantiate must return the object inactive.
    public interface IPunPrefabPool
    {
        GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
        void Destroy(GameObject gameObject);
    }

    public struct PhotonMessageInfo
    {
        public Player Sender { get; set; }
    }

    // One observed object's state: written value by value, read back in the same order.
    public class PhotonStream
    {
        private readonly List<object> written = new List<object>();
        private readonly object[] incoming;
        private int readIndex;

        public bool IsWriting { get; private set; }

        public PhotonStream(bool write, object[] incomingData)
        {
            IsWriting = write;
            incoming = incomingData ?? new object[0];
        }

        public void SendNext(object obj)
        {
            written.Add(obj);
        }

        public object ReceiveNext()
        {
            if (IsWriting || readIndex >= incoming.Length)
            {
                throw new InvalidOperationException("PhotonStream.ReceiveNext: writing, or past the " + incoming.Length + " values sent.");
            }
            readIndex++;
            return incoming[readIndex - 1];
        }

        public object[] ToArray()
        {
            return IsWriting ? written.ToArray() : (object[])incoming.Clone();
        }
    }
}
