using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Loads the player's saved drawings from the data folder and carries them over RPCs as base64
/// text cut into pieces.
/// </summary>
public class LoadAllPic : MonoBehaviour
{
    /// <summary>
    /// Characters in one piece; a piece must fit one RPC string parameter.
    /// </summary>
    public int PieceLength = 30000;

    public Texture2D loadtopaintformobile(string picname)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + picname));
        return texture;
    }
    public string Texture2dToBase64(string path)
    {
        return Convert.ToBase64String(File.ReadAllBytes(path));
    }
    public string[] SplitString(string str)
    {
        List<string> pieces = new List<string>();
        for (int i = 0; str != null && i < str.Length; i += PieceLength)
        {
            pieces.Add(str.Substring(i, Math.Min(PieceLength, str.Length - i)));
        }
        return pieces.ToArray();
    }
    public Texture2D Base64ToTexture2d(string[] pieces)
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(Convert.FromBase64String(string.Concat(pieces)));
        return texture;
    }
}
