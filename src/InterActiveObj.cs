/*
 * Plays AniName1 when a Player-tagged object enters the trigger, and AniName2 on exit when it is
 * set and OnceTrigger is off. With OnceTrigger, the collider is switched off while the animation
 * plays, Update switches it back on once playback stops, and the player's ChangeRoomInfo gets this
 * object's name. UpdateObj reads a room property named after this object as a millisecond server
 * timestamp and resumes the animation where it should be, on enable and after a pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

[RequireComponent(typeof(Collider2D))]
public class InterActiveObj : MonoBehaviour
{
    public Animation Ani;
    public string AniName1;
    public string AniName2;
    public bool OnceTrigger;
    Collider2D MyColli;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
            {
                // Rewinding to zero makes every entry replay from the start.
                Ani[AniName1].time = 0;
                Ani.Play(AniName1);
                if (OnceTrigger)
                {
                    MyColli.enabled = false;
                    print(gameObject.name + "的碰撞器已经关闭");
                collision.GetComponent<PlayerController>().ChangeRoomInfo(gameObject.name);
                }
            }
    }

    private void OnEnable()
    {
        // Fetched before UpdateObj runs, since that method and Update use it.
        MyColli = GetComponent<Collider2D>();
        if (OnceTrigger)
        {
            print("OnEnable里进行更新状态");
            UpdateObj();
        }
    }

    private void Update()
    {
        if (OnceTrigger)
        {
            // Once playback has ended, the collider comes back so the object can fire again.
            if ((!Ani.isPlaying) && (!MyColli.enabled))
            {
                MyColli.enabled = true;
                print(gameObject.name + "的碰撞器已经重新开启");
            }
        }
    }
    
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (string.IsNullOrEmpty(AniName2))
            return;
        if(collision.CompareTag("Player") && !OnceTrigger)
            {
                Ani.Play(AniName2);
            }
    }

    IEnumerator UpdateObjLater()
    {
        yield return new WaitForSeconds(0.1f);
        UpdateObj();
    }
    private void OnApplicationPause(bool pause)
    {
        if (OnceTrigger)
        {
            StartCoroutine(UpdateObjLater());
        }
    }
    void UpdateObj()
    {
        object LastchangeTime;
        PhotonNetwork.CurrentRoom.CustomProperties.TryGetValue(this.gameObject.name, out LastchangeTime);
        if (LastchangeTime != null)
        {
            print(gameObject.name + "获取到了ROOM里的状态");
            // Milliseconds since the stored time minus the clip length; a negative value means the
            // clip should still be playing. Example: a 2 s clip stamped 500 ms ago gives 500 -
            // 2000 = -1500.
            float timedistance = (PhotonNetwork.ServerTimestamp - (int)LastchangeTime)-(Ani[AniName1].clip.length)*1000f;
            if(timedistance < 0f)
            {
                print(gameObject.name + "获取到的结果是动画播放了，但是还没有播放完");
                // Continuing the example, time = 2 + (-1.5) = 0.5 s, the point reached 500 ms
                // after it started.
                Ani[AniName1].time = Ani[AniName1].clip.length + timedistance/1000f;
                print("剩余动画时间" + Ani[AniName1].time);
                Ani.Play(AniName1);
                MyColli.enabled = false;
            } 
            else
            {
                print(gameObject.name + "获取到的结果是动画已经播放完");
                // Already over but still playing, so it jumps to the final frame to show the end
                // state.
                if (Ani.isPlaying)
                {
                    Ani.Stop();
                    Ani[AniName1].time = Ani[AniName1].clip.length;
                    Ani.Play(AniName1);
                }
            }
        } else
        {
            print("没有从房间里获取到数据");
        }
    }

}
