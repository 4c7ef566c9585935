/*
 * Exercises the login scene through NetworkManager: cycling character and weapon choices, name
 * validation and its timed notices, and saving and restoring choices in PlayerPrefs and Photon
 * custom properties. It also covers selecting or clearing a custom drawing, the lost-connection
 * warning and the scene buttons. Drawing writes a PNG into the persistent data folder for these
 * tests and for LevelEntryTests. Its pixels serve as the expected result wherever a drawing is
 * shown, split or rebuilt.
 */
using System.IO;
using Photon.Pun;
using StbImageWriteSharp;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LoginTests : GameTest
{
    [Fact]
    public void CharacterAndWeaponChoiceWrapAroundAndArePublished()
    {
        NetworkManager login = LoadLogin();
        Transform characters = login.Sprites_Parent.transform;

        // Choices wrap: left from character 0 goes to 2, and right from 2 goes back to 0. Only the
        // selected child of Sprites_Parent is active, and the index is published as XingxiangID.
        login.left();
        Frames(1);

        Assert.Equal(2, PhotonNetwork.LocalPlayer.CustomProperties["XingxiangID"]);
        Assert.False(characters.GetChild(0).gameObject.activeSelf);
        Assert.True(characters.GetChild(2).gameObject.activeSelf);
        login.right();
        Assert.Equal(0, PhotonNetwork.LocalPlayer.CustomProperties["XingxiangID"]);
        Assert.True(characters.GetChild(0).gameObject.activeSelf);

        // Three steps right from weapon 0 come back to 0, so one step left lands on 2, published
        // as WeaponID with only that child active.
        login.right2();
        login.right2();
        login.right2();
        Assert.Equal(0, PhotonNetwork.LocalPlayer.CustomProperties["WeaponID"]);
        login.left2();
        Assert.Equal(2, PhotonNetwork.LocalPlayer.CustomProperties["WeaponID"]);
        Assert.True(login.Weapon_Parent.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(login.Weapon_Parent.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void LoginWithNameSavesChoicesConnectsAndOpensLobby()
    {
        NetworkManager login = LoadLogin();
        // clearplacehoder empties the name field's placeholder text.
        login.clearplacehoder();
        Assert.Equal("", login.placeholder.text);
        Find<InputField>("Textname").text = "Alice";
        login.right();
        login.right2();
        // Connect with a valid name connects at once and stores the name, character, weapon and a
        // ZiDingyi key. The login panels give way to the selection panel and tutorial offer only
        // after a frame.
        login.Connect();
        Assert.True(PhotonNetwork.IsConnected);
        Assert.Equal("Alice", PhotonNetwork.NickName);
        Assert.Equal("Alice", PlayerPrefs.GetString("Name"));
        Assert.Equal(1, PlayerPrefs.GetInt("Xingxiang"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon"));
        Assert.True(PlayerPrefs.HasKey("ZiDingyi"));
        Frames(1);
        Assert.False(login.Login.activeSelf || login.login_characters.activeSelf || login.Login_Background.activeSelf);
        Assert.True(login.SlectionPannel.activeSelf);
        Assert.True(login.needjiaoxue.activeSelf);

        // After notnewanymore, going back to login and connecting again must not show the tutorial
        // offer.
        login.notnewanymore();
        login.needjiaoxue.SetActive(false); // the tutorial offer's "no" button also closes it
        login.backtologin();
        login.Connect();
        Assert.False(login.Login.activeSelf);
        Assert.False(login.needjiaoxue.activeSelf);
    }

    [Fact]
    public void NameChecksRefuseEmptyAndNineCharactersAndAcceptEight()
    {
        PlayerPrefs.SetString("Name", "Alice");
        NetworkManager login = LoadLogin();
        InputField name = Find<InputField>("Textname");
        name.text = "";
        // An empty name shows Notice for exactly 70 frames: still up after 69, gone after the
        // 70th.
        login.Connect();
        Assert.True(login.Notice.activeSelf);
        Frames(69);
        Assert.True(login.Notice.activeSelf);
        Frames(1);
        Assert.False(login.Notice.activeSelf);

        // Nine characters are refused with Notice2 and no connection is made; eight are accepted
        // as the nickname.
        name.text = "123456789";
        login.Connect();
        Assert.True(login.Notice2.activeSelf);
        Assert.False(PhotonNetwork.IsConnected);
        Frames(70);
        Assert.False(login.Notice2.activeSelf);

        name.text = "12345678";
        login.Connect();
        Assert.Equal("12345678", PhotonNetwork.NickName);
        Assert.True(PhotonNetwork.IsConnected);
    }

    [Fact]
    public void SavedLoginShowsSavedChoicesAndDrawingOnlyWhileItsFileExists()
    {
        // Saved name, character 2, weapon 1 and drawing me.png are loaded when the scene opens.
        // They become the active children and are published as custom properties, and the custom
        // panel shows the drawing's pixels.
        Texture2D drawing = Drawing("me.png", 40, 30);
        PlayerPrefs.SetString("Name", "Bob");
        PlayerPrefs.SetInt("Xingxiang", 2);
        PlayerPrefs.SetInt("Weapon", 1);
        PlayerPrefs.SetString("ZiDingyi", "me.png");
        NetworkManager login = LoadLogin();
        Assert.Equal("Bob", login.Textname.text);
        Assert.True(login.Sprites_Parent.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(login.Sprites_Parent.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(login.Weapon_Parent.transform.GetChild(1).gameObject.activeSelf);
        Assert.False(login.Weapon_Parent.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(2, PhotonNetwork.LocalPlayer.CustomProperties["XingxiangID"]);
        Assert.Equal(1, PhotonNetwork.LocalPlayer.CustomProperties["WeaponID"]);
        Assert.Equal("me.png", PhotonNetwork.LocalPlayer.CustomProperties["ZiDingyiID"]);
        Assert.True(login.customcharacter.activeSelf);
        Assert.False(login.officecharacter.activeSelf);
        Assert.Equal(drawing.GetPixels32(), ((Texture2D)login.customrawimage.texture).GetPixels32());

        // With the file deleted, the saved drawing no longer counts: ZiDingyiID becomes empty and
        // the official character panel is shown.
        File.Delete(Path.Combine(Application.persistentDataPath, "me.png"));
        login = LoadLogin();
        Assert.Equal("", PhotonNetwork.LocalPlayer.CustomProperties["ZiDingyiID"]);
        Assert.True(login.officecharacter.activeSelf);
        Assert.False(login.customcharacter.activeSelf);
    }

    [Fact]
    public void ChosenDrawingShowsCustomPanelAndIsSavedUntilCleared()
    {
        Drawing("me.png", 40, 30);
        NetworkManager login = LoadLogin();
        Find<InputField>("Textname").text = "Alice";
        login.Connect();
        Frames(1);
        // The drawing is chosen through the Text entry that carries its file name. It reaches
        // PlayerPrefs and the custom properties on the next Connect.
        login.SelectCumstomCharacter(Find<Text>("me.png"));
        login.backtologin();
        Assert.True(login.customcharacter.activeSelf);
        Assert.False(login.officecharacter.activeSelf);
        login.Connect();
        Assert.Equal("me.png", PlayerPrefs.GetString("ZiDingyi"));
        Assert.Equal("me.png", PhotonNetwork.LocalPlayer.CustomProperties["ZiDingyiID"]);

        // Clearing brings back the official panel and, on the next Connect, an empty string in
        // both PlayerPrefs and the custom properties.
        login.ClearCumstomCharacter();
        login.backtologin();
        Assert.True(login.officecharacter.activeSelf);
        Assert.False(login.customcharacter.activeSelf);
        login.Connect();
        Assert.Equal("", PlayerPrefs.GetString("ZiDingyi"));
        Assert.Equal("", PhotonNetwork.LocalPlayer.CustomProperties["ZiDingyiID"]);
    }

    [Fact]
    public void LostConnectionShowsWarningFor70Frames()
    {
        NetworkManager login = LoadLogin();
        Find<InputField>("Textname").text = "Alice";
        login.Connect();
        Frames(1);
        // After a disconnect the warning stays up for 69 frames and is gone after the 70th.
        PhotonNetwork.Disconnect();
        Frames(69);
        Assert.True(login.Internetwarning.activeSelf);
        Frames(1);
        Assert.False(login.Internetwarning.activeSelf);
    }

    [Fact]
    public void QqunOpensCommunityPageAndPaintLoadsPaintScene()
    {
        NetworkManager login = LoadLogin();
        // Qqun is expected to open exactly one URL. Paint switches to the Paint scene, where no
        // NetworkManager object exists.
        login.Qqun();
        Assert.Equal(new[] { "https://community.example/join" }, Application.OpenedURLs);
        login.Paint();
        Assert.Equal("Paint", SceneManager.GetActiveScene().name);
        Assert.Null(Find("NetworkManager"));
    }

    [Fact]
    public void DrawingPiecesRebuildTheSamePicture()
    {
        Texture2D drawing = Drawing("me.png", 40, 30);
        LoadAllPic load = LoadLogin().load;
        // A piece length of 99 forces the encoded 40×30 picture into more than one piece.
        // Rebuilding from those pieces must give back the same size and pixels.
        load.PieceLength = 99;
        string[] pieces = load.SplitString(load.Texture2dToBase64(Path.Combine(Application.persistentDataPath, "me.png")));
        Texture2D rebuilt = load.Base64ToTexture2d(pieces);
        Assert.True(pieces.Length > 1);
        Assert.Equal(40, rebuilt.width);
        Assert.Equal(30, rebuilt.height);
        Assert.Equal(drawing.GetPixels32(), rebuilt.GetPixels32());
    }

    [Fact]
    public void DrawingOver360x300IsNotUsedAsPlayerSprite()
    {
        // At 361 × 300 the drawing is over the size limit: the file name is still published, but
        // neither player sprite takes the 361-wide texture, and the second player stays hidden.
        Drawing("big.png", 361, 300);
        PlayerPrefs.SetString("Name", "Alice");
        PlayerPrefs.SetString("ZiDingyi", "big.png");
        UIManager ui = EnterLevel();
        Assert.Equal("big.png", PhotonNetwork.LocalPlayer.CustomProperties["ZiDingyiID"]);
        Frames(2);
        Assert.NotEqual(361, ui.FirstPlayer.GetComponent<SpriteRenderer>().sprite.texture.width);
        Assert.NotEqual(361, ui.SecondPlayer.GetComponent<SpriteRenderer>().sprite.texture.width);
        Assert.False(ui.SecondPlayer.gameObject.activeSelf);
    }

    /// <summary>
    /// Writes a PNG of varied pixels into the data folder; returns it as the engine decodes it.
    /// </summary>
    internal static Texture2D Drawing(string name, int width, int height)
    {
        // Four bytes per pixel. Colour bytes follow i × 37 mod 251 and alpha is always 255, so the
        // first pixel is (0, 37, 74, 255) and the second (148, 185, 222, 255). Neighbouring pixels
        // differ, so a row or channel mix-up changes the comparison.
        byte[] rgba = new byte[width * height * 4];
        for (int i = 0; i < rgba.Length; i++)
        {
            rgba[i] = (byte)(i % 4 == 3 ? 255 : i * 37 % 251);
        }
        using (MemoryStream png = new MemoryStream())
        {
            new ImageWriter().WritePng(rgba, width, height, ColorComponents.RedGreenBlueAlpha, png);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), png.ToArray());
            // The 2×2 size is only a starting size; LoadImage replaces it with the PNG's own size
            // and pixels.
            Texture2D texture = new Texture2D(2, 2);
            texture.LoadImage(png.ToArray());
            return texture;
        }
    }
}
