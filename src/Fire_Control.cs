/*
 * Puts out the fire when a PlayerWater or Dizz trigger enters, plays smoke, and relights it after
 * 30 seconds through a coroutine. UpdateFire reads a room custom property named after this object
 * as a server timestamp in milliseconds, so enabling or resuming from pause restores the remaining
 * wait. FireOff and FireAgain switch the animator, sprite, collider and audio together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class Fire_Control : MonoBehaviourPunCallbacks
{
    public Animator smoke;
    public AudioSource MyAudiosourceforFire;
    public AudioClip smokeaudioclip;
    public Animator fire;
    float RecoverTime;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("PlayerWater") || collision.CompareTag("Dizz"))
        {
            smoke.gameObject.SetActive(true);
            MyAudiosourceforFire.PlayOneShot(smokeaudioclip);
            smoke.Play("smoke", 0, 0);
            FireOff();
            if (collision.CompareTag("PlayerWater"))
            {
                // Finds the PlayerController on the water object or its parents and passes it this
                // fire's name; Dizz hits skip this step.
                collision.GetComponentInParent<PlayerController>().ChangeRoomInfo(gameObject.name);
            }
            Firecover(30f);
        }
    }
    void FireOff()
    {
        MyAudiosourceforFire.Stop();
        fire.enabled = false;
        fire.GetComponent<SpriteRenderer>().enabled = false;
        fire.GetComponent<PolygonCollider2D>().enabled = false;
    }
    void Firecover(float time)
    {
        // Stopping every coroutine first makes a new douse restart the countdown rather than leave
        // an earlier relight pending.
        StopAllCoroutines();
        StartCoroutine(FireBurnAgain(time));
    }
    IEnumerator FireBurnAgain(float time)
    {
        yield return new WaitForSeconds(time);
        FireAgain();
    }
    IEnumerator UpdateFireLater()
    {
        yield return new WaitForSeconds(0.1f);
        UpdateFire();
    }

    void FireAgain()
    {
        smoke.gameObject.SetActive(false);
        MyAudiosourceforFire.Play();
        fire.enabled = true;
        fire.GetComponent<SpriteRenderer>().enabled = true;
        fire.GetComponent<PolygonCollider2D>().enabled = true;
    }
    public override void OnEnable()
    {
        UpdateFire();
    }
    void OnApplicationPause(bool pause)
    {
        StartCoroutine(UpdateFireLater());
    }
    void Update()
    {
        
    }
    void UpdateFire()
    {
        object LastchangeTime;
        // When the key is absent, LastchangeTime stays null and the fire is left as it is.
        PhotonNetwork.CurrentRoom.CustomProperties.TryGetValue(this.gameObject.name, out LastchangeTime);
        if (LastchangeTime != null)
        {
            if (((PhotonNetwork.ServerTimestamp - (int)LastchangeTime)) < 30000f)
            {
                FireOff();
                // Example: a douse 12000 ms ago gives 30 - 12 = 18 seconds until relight.
                RecoverTime =30f- ((PhotonNetwork.ServerTimestamp - (int)LastchangeTime)) / 1000f;
                Firecover(RecoverTime);
            }
            else
            {
                if (!fire.enabled)
                {
                    // More than 30 seconds have passed but the fire is still out, so any pending
                    // relight is cancelled and it relights at once.
                    StopAllCoroutines();
                    FireAgain();
                }
            }
        }
    }
}
