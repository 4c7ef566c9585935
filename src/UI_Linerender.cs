/*
 * Keeps the LineRenderer on this object stretched between Point1 and Point2 by rewriting both ends
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Linerender : MonoBehaviour
{
    public GameObject Point1;
    public GameObject Point2;
    LineRenderer Myline;
    void Start()
    {
        Myline=GetComponent<LineRenderer>();
    }

 
    void Update()
    {
        Myline.SetPosition(0, Point1.transform.position);
        Myline.SetPosition(1, Point2.transform.position);
    }
}
