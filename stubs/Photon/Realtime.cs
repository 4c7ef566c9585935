// Stand-in for Photon Realtime's Player, Room, DisconnectCause and IInRoomCallbacks: the room server's records, in-process.
using System.Collections.Generic;
using ExitGames.Client.Photon;

namespace Photon.Realtime
{
    public enum DisconnectCause
    {
        None,
        DisconnectByClientLogic
    }

    public interface IInRoomCallbacks
    {
        void OnPlayerEnteredRoom(Player newPlayer);
        void OnPlayerLeftRoom(Player otherPlayer);
    }

    // One client: the local one (PhotonNetwork.LocalPlayer) or another player in the room.
    public class Player
    {
        public int ActorNumber { get; internal set; }
        public string NickName { get; set; }
        public string UserId { get; }
        public Hashtable CustomProperties { get; } = new Hashtable();
        public bool IsLocal => this == Photon.Pun.PhotonNetwork.LocalPlayer;

        internal Player(int actorNumber, string nickName)
        {
            ActorNumber = actorNumber;
            NickName = nickName;
            UserId = System.Guid.NewGuid().ToString();
        }

        // Merges the given properties into this player's properties (the server keeps one table per player).
        public bool SetCustomProperties(Hashtable propertiesToSet) => CustomProperties.Merge(propertiesToSet);
    }

    // A named room on the in-process server: its players by ActorNumber and its properties.
    public class Room
    {
        public string Name { get; }
        public int MaxPlayers { get; set; }
        public Hashtable CustomProperties { get; } = new Hashtable();
        public Dictionary<int, Player> Players { get; } = new Dictionary<int, Player>();
        public int PlayerCount => Players.Count;

        private int lastActorNumber;

        internal Room(string name, int maxPlayers)
        {
            Name = name;
            MaxPlayers = maxPlayers;
        }

        // Merges the given properties into the room's properties, which every player in the room reads.
        public bool SetCustomProperties(Hashtable propertiesToSet) => CustomProperties.Merge(propertiesToSet);

        // Gives the player the room's next ActorNumber and puts them in.
        internal void Add(Player player)
        {
            lastActorNumber++;
            player.ActorNumber = lastActorNumber;
            Players[player.ActorNumber] = player;
        }
    }
}
