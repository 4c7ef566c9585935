// Stand-in for Photon Chat's ChatGui and its ChatClient: channels on an in-process static chat server, no network.
using System.Collections.Generic;
using Photon.Chat;
using UnityEngine;
using UnityEngine.UI;

// Connects as UserName in Start and subscribes to ChannelsToJoinOnConnect; every message on
// those channels is added as "sender: text" on its own line of CurrentChannelText. Disabled
// (Unity also disables what it destroys), it leaves its channels; enabled again, it rejoins.
public class ChatGui : MonoBehaviour
{
    public string UserName;
    // One slot by default: the game puts the room's channel at index 0.
    public string[] ChannelsToJoinOnConnect = new string[1];
    public Text CurrentChannelText;
    public ChatClient chatClient;

    private void Start()
    {
        chatClient = new ChatClient(this);
        chatClient.Connect(UserName, ChannelsToJoinOnConnect);
    }

    private void OnEnable()
    {
        if (chatClient != null && !chatClient.CanChat)
        {
            chatClient.Connect(UserName, ChannelsToJoinOnConnect);
        }
    }

    private void OnDisable()
    {
        if (chatClient != null)
        {
            chatClient.Disconnect();
        }
    }

    internal void ShowMessage(string sender, object message)
    {
        if (CurrentChannelText != null)
        {
            string line = sender + ": " + message;
            CurrentChannelText.text = string.IsNullOrEmpty(CurrentChannelText.text) ? line : CurrentChannelText.text + "\n" + line;
        }
    }
}

namespace Photon.Chat
{
    // One user's connection to the chat server; the server is the static table of channels.
    public class ChatClient
    {
        private static readonly Dictionary<string, List<ChatClient>> channels = new Dictionary<string, List<ChatClient>>();
        private readonly ChatGui listener;

        public string UserId { get; private set; }
        public bool CanChat { get; private set; }

        internal ChatClient(ChatGui listener)
        {
            this.listener = listener;
        }

        // Connects as userId and subscribes to the named channels (empty names are skipped).
        internal void Connect(string userId, string[] channelNames)
        {
            UserId = userId;
            CanChat = true;
            foreach (string channelName in channelNames ?? new string[0])
            {
                if (string.IsNullOrEmpty(channelName))
                {
                    continue;
                }
                if (!channels.ContainsKey(channelName))
                {
                    channels[channelName] = new List<ChatClient>();
                }
                if (!channels[channelName].Contains(this))
                {
                    channels[channelName].Add(this);
                }
            }
        }

        // Leaves every channel.
        internal void Disconnect()
        {
            CanChat = false;
            foreach (List<ChatClient> members in channels.Values)
            {
                members.Remove(this);
            }
        }

        // Delivers "UserId: message" to every client subscribed to the channel, this one too when
        // it is subscribed.
        public bool PublishMessage(string channelName, object message)
        {
            if (!CanChat)
            {
                Debug.LogWarning("ChatClient.PublishMessage: not connected to chat.");
                return false;
            }
            List<ChatClient> members;
            if (channelName != null && channels.TryGetValue(channelName, out members))
            {
                foreach (ChatClient member in members.ToArray())
                {
                    member.listener.ShowMessage(UserId, message);
                }
            }
            return true;
        }

        internal static void ResetServer()
        {
            channels.Clear();
        }
    }
}
