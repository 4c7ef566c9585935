/*
 * Runs a room chat panel: on Start it moves itself under the Canvas, registers with UIManager and
 * hooks the send button. SendContent broadcasts the typed text through the Chat RPC, and each
 * client's Chat handler appends the line to messages and redraws the label with at most the newest
 * eight lines. AddLine adds to the history without redrawing.
 */
using Photon.Pun;
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PhotonView))]
public class InRoomChat : MonoBehaviourPun
{
    public InputField inputMessage; 
    public GameObject btnSend;
    public GameObject lblRoomMessage;
    public bool IsVisible = true;
    public List<string> messages = new List<string>();


    string inputLine = "";
    public static readonly string ChatRPC = "Chat";
    public void Start()
    {
        FindObject();
    }
    public void FindObject()
    {
        GameObject.Find("GameManager").GetComponent<UIManager>().ChatParent = gameObject;
        transform.SetParent(GameObject.Find("Canvas").transform);
        transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-444, 77);
        transform.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 6);
        if (btnSend != null)
        {
            btnSend.GetComponent<Button>().onClick.AddListener(() =>
            {
                SendContent();
            });
        }
    }
    public void SendContent()
    {
        // Does nothing while hidden or outside a room.
        if (!IsVisible || !PhotonNetwork.InRoom)
        {
            return;
        }

        inputLine = inputMessage.text;
        if (!string.IsNullOrEmpty(inputLine))
        {
            lblRoomMessage.GetComponent<Text>().text = "";
            // RpcTarget.All also runs Chat on the sender, so its own label is redrawn by the same
            // handler as everyone else's.
            photonView.RPC(ChatRPC, RpcTarget.All, inputLine);
            GameObject.Find("GameManager").GetComponent<UIManager>().My_Chat = inputLine;
            inputLine = "";
            inputMessage.text = "";
            inputMessage.ActivateInputField();
            
        }
    }


    [PunRPC]
    public void Chat(string newLine, PhotonMessageInfo mi)
    {
        // Lines with no sender show as anonymous; a sender without a nickname falls back to its
        // UserId.
        string senderName = "anonymous";
        
        // The label is cleared and rebuilt in full on every incoming line.
        lblRoomMessage.GetComponent<Text>().text = "";
        if (mi.Sender != null)
        {
            if (!string.IsNullOrEmpty(mi.Sender.NickName))
            {
                senderName = mi.Sender.NickName;
            }else
            {
                senderName = "player " + mi.Sender.UserId;
            }
        }
        messages.Add("<color=#EEAD0E>" + senderName + ":</color> " + newLine);
        List<string> tempmessages = new List<string>();
        // Only the newest eight are drawn: with 11 messages, indices 3 to 10 are copied and shown,
        // while messages itself keeps growing.
        if (messages.Count > 8)
        {
            for (int i = messages.Count-8; i<messages.Count;i++)
            {
                tempmessages.Add(messages[i]);
            }
            for (int i = 0; i<tempmessages.Count;i++)
            {
                lblRoomMessage.GetComponent<Text>().text += tempmessages[i] + "\n";
            }
            
        }else
        {
            for (int i = 0; i < messages.Count; i++)
            {
                lblRoomMessage.GetComponent<Text>().text += messages[i] + "\n";
            }
        }
    }

    public void AddLine(string newLine)
    {
        messages.Add(newLine);
    }
}
