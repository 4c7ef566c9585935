// Stand-in for Photon PUN's PhotonNetwork: an in-process room server, no network.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Pun
{
    // Connection, rooms, players and networked objects, all kept in this process. The answers a
    // real server sends later (connected, joined, left, disconnected) arrive on the next frame.
    public static class PhotonNetwork
    {
        #region State
        private const int ServerClockOffset = 100000;
        private static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
        private static readonly List<MonoBehaviourPunCallbacks> callbackTargets = new List<MonoBehaviourPunCallbacks>();
        private static readonly List<GameObject> instantiated = new List<GameObject>();
        private static int lastViewId;
        private static int session;

        public static Player LocalPlayer { get; private set; } = new Player(-1, "");
        public static bool IsConnected { get; private set; }
        public static bool OfflineMode { get; set; }
        public static float KeepAliveInBackground { get; set; }
        public static Room CurrentRoom { get; private set; }
        public static IPunPrefabPool PrefabPool { get; set; }
        public static bool InRoom => CurrentRoom != null;

        public static string NickName
        {
            get => LocalPlayer.NickName;
            set => LocalPlayer.NickName = value;
        }

        // The current room's players ordered by ActorNumber (empty outside a room).
        public static Player[] PlayerList => CurrentRoom == null ? new Player[0] : CurrentRoom.Players.Values.OrderBy(p => p.ActorNumber).ToArray();

        // Server time in milliseconds from the simulated clock, offset so it is never 0.
        public static int ServerTimestamp => (int)(Time.time * 1000) + ServerClockOffset;

        // The in-process server has no network between it and the client, so the round trip
        // honestly takes 0 ms.
        public static int GetPing() => 0;
        #endregion

        #region Connection and rooms
        public static bool ConnectUsingSettings()
        {
            if (IsConnected)
            {
                Debug.LogError("PhotonNetwork.ConnectUsingSettings: already connected.");
                return false;
            }
            IsConnected = true;
            Later(() =>
            {
                if (IsConnected)
                {
                    Send(t => t.OnConnectedToMaster());
                }
            });
            return true;
        }

        // Leaves the room (if in one) and disconnects at once; OnDisconnected follows next frame.
        public static void Disconnect()
        {
            if (!IsConnected)
            {
                return;
            }
            LeaveCurrentRoom();
            IsConnected = false;
            Later(() => Send(t => t.OnDisconnected(DisconnectCause.DisconnectByClientLogic)));
        }

        public static bool SetPlayerCustomProperties(Hashtable customProperties)
        {
            return LocalPlayer.SetCustomProperties(customProperties);
        }

        public static bool LeaveRoom(bool becomeInactive = true)
        {
            if (!InRoom)
            {
                Debug.LogError("PhotonNetwork.LeaveRoom: not in a room.");
                return false;
            }
            LeaveCurrentRoom();
            Later(() => Send(t => t.OnLeftRoom()));
            return true;
        }

        // Host call (the lobby's job): joins the named room, creating it (8 places) when nobody is
        // in it. Synchronous.
        public static bool JoinOrCreateRoom(string roomName)
        {
            Room room;
            if (!rooms.TryGetValue(roomName, out room))
            {
                room = new Room(roomName, 8);
            }
            if (!IsConnected || InRoom || room.PlayerCount >= room.MaxPlayers)
            {
                Debug.LogError("PhotonNetwork.JoinOrCreateRoom(" + roomName + "): needs a connection, no room yet and a free place.");
                return false;
            }
            rooms[roomName] = room;
            room.Add(LocalPlayer);
            CurrentRoom = room;
            return true;
        }

        // Host call: another player joins the current room with the login's default choices.
        public static Player AddRemotePlayer(string nickName)
        {
            if (!InRoom || CurrentRoom.PlayerCount >= CurrentRoom.MaxPlayers)
            {
                Debug.LogError("PhotonNetwork.AddRemotePlayer: not in a room, or the room is full.");
                return null;
            }
            Player player = new Player(-1, nickName);
            player.SetCustomProperties(new Hashtable { { "XingxiangID", 0 }, { "WeaponID", 0 }, { "ZiDingyiID", "" } });
            CurrentRoom.Add(player);
            Send(t => t.OnPlayerEnteredRoom(player));
            return player;
        }

        // Host call: that player leaves the current room and their networked objects go with them.
        public static bool RemoveRemotePlayer(Player player)
        {
            if (!InRoom || player == null || player.IsLocal || !CurrentRoom.Players.Remove(player.ActorNumber))
            {
                Debug.LogError("PhotonNetwork.RemoveRemotePlayer: not another player in the current room.");
                return false;
            }
            DestroyObjects(go => go.GetComponentsInChildren<PhotonView>(true).Any(v => v.Owner == player));
            Send(t => t.OnPlayerLeftRoom(player));
            return true;
        }

        // The local player leaves the room on the server (an empty room closes) and the objects
        // instantiated in it are cleaned up on this client.
        private static void LeaveCurrentRoom()
        {
            if (CurrentRoom == null)
            {
                return;
            }
            CurrentRoom.Players.Remove(LocalPlayer.ActorNumber);
            if (CurrentRoom.PlayerCount == 0)
            {
                rooms.Remove(CurrentRoom.Name);
            }
            CurrentRoom = null;
            LocalPlayer.ActorNumber = -1;
            DestroyObjects(go => true);
        }
        #endregion

        #region Objects
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0)
        {
            return InstantiateFor(LocalPlayer, prefabName, position, rotation);
        }

        // Host call: like Instantiate, but the object belongs to owner (IsMine false for others).
        // The pool's object comes inactive; its views get IDs and the owner before it is activated.
        public static GameObject InstantiateFor(Player owner, string prefabName, Vector3 position, Quaternion rotation)
        {
            if (!InRoom || PrefabPool == null || owner == null || !CurrentRoom.Players.ContainsValue(owner))
            {
                Debug.LogError("PhotonNetwork.Instantiate(" + prefabName + "): needs a room, a PrefabPool and an owner in the room.");
                return null;
            }
            GameObject go = PrefabPool.Instantiate(prefabName, position, rotation);
            if (go == null)
            {
                Debug.LogError("PhotonNetwork.Instantiate: the PrefabPool has no prefab " + prefabName + ".");
                return null;
            }
            foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true))
            {
                lastViewId++;
                view.ViewID = lastViewId;
                view.Owner = owner;
            }
            instantiated.Add(go);
            go.SetActive(true);
            return go;
        }

        // Destroys (through the pool that made them) the instantiated objects that match.
        private static void DestroyObjects(Func<GameObject, bool> which)
        {
            instantiated.RemoveAll(go => go == null);
            foreach (GameObject go in instantiated.Where(which).ToList())
            {
                instantiated.Remove(go);
                PrefabPool.Destroy(go);
            }
        }
        #endregion

        #region Callbacks
        internal static void AddCallbackTarget(MonoBehaviourPunCallbacks target)
        {
            RemoveCallbackTarget(target);
            callbackTargets.Add(target);
        }

        // By reference: Unity's == makes any two destroyed objects equal.
        internal static void RemoveCallbackTarget(MonoBehaviourPunCallbacks target)
        {
            callbackTargets.RemoveAll(t => ReferenceEquals(t, target));
        }

        // Calls every registered script, from a snapshot so a callback may (un)register others.
        private static void Send(Action<MonoBehaviourPunCallbacks> callback)
        {
            foreach (MonoBehaviourPunCallbacks target in callbackTargets.ToArray())
            {
                if (target != null)
                {
                    callback(target);
                }
            }
        }

        // Runs action at the start of the next frame, unless Reset came in between.
        private static void Later(Action action)
        {
            int postedIn = session;
            Engine.Post(() =>
            {
                if (postedIn == session)
                {
                    action();
                }
            });
        }

        // Host call (tests): back to a fresh start: disconnected, no rooms, no callbacks, no pool.
        public static void Reset()
        {
            session++;
            rooms.Clear();
            callbackTargets.Clear();
            instantiated.Clear();
            lastViewId = 0;
            LocalPlayer = new Player(-1, "");
            IsConnected = false;
            OfflineMode = false;
            KeepAliveInBackground = 0;
            CurrentRoom = null;
            PrefabPool = null;
            Photon.Chat.ChatClient.ResetServer();
        }
        #endregion
    }
}
