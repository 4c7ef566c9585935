using Photon.Pun;
using UnityEngine;
using Xunit;

public class LoginTests : GameTest
{
    [Fact]
    public void CharacterAndWeaponChoiceWrapAroundAndArePublished()
    {
        NetworkManager login = LoadLogin();
        Transform characters = login.Sprites_Parent.transform;

        login.left();
        Frames(1);

        Assert.Equal(2, PhotonNetwork.LocalPlayer.CustomProperties["XingxiangID"]);
        Assert.False(characters.GetChild(0).gameObject.activeSelf);
        Assert.True(characters.GetChild(2).gameObject.activeSelf);
        login.right();
        Assert.Equal(0, PhotonNetwork.LocalPlayer.CustomProperties["XingxiangID"]);
        Assert.True(characters.GetChild(0).gameObject.activeSelf);

        login.right2();
        login.right2();
        login.right2();
        Assert.Equal(0, PhotonNetwork.LocalPlayer.CustomProperties["WeaponID"]);
        login.left2();
        Assert.Equal(2, PhotonNetwork.LocalPlayer.CustomProperties["WeaponID"]);
        Assert.True(login.Weapon_Parent.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(login.Weapon_Parent.transform.GetChild(0).gameObject.activeSelf);
    }
}
