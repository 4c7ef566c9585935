/*
 * Moves any collider tagged Player that enters this trigger to targetpos, releasing its hook
 * first: a hook held on another character lowers that character's connectedmeamount before the
 * status is cleared, and Gouzi_GouzhuQiang is simply cleared.
 */
using UnityEngine;
using UnityEngine.UI;

public class movepoint : MonoBehaviour
{
    public Transform targetpos;
    
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // The tagged object has to carry a PlayerController, since its hook status is read
            // straight away.
            PlayerController me = collision.GetComponent<PlayerController>();
            if (me.Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                me.my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1;
                me.Mygouzi_Status = Gouzi_Status.None;

            }
            else if (me.Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)
            {
                me.Mygouzi_Status = Gouzi_Status.None;
            }
            //我自己的钩子
            collision.transform.position = targetpos.position;
        }
    }

}
