/*
 * Counts play time as hour, minute and second once per frame until hasarrived is set, shows the
 * count in three Text fields and keeps Score as the total in seconds; UIManager fills the Best
 * Text fields and resets the counters.
 */
using UnityEngine;
using UnityEngine.UI;

public class Time_Caculate : MonoBehaviour
{
    public Text Hour;
    public Text Minute;
    public Text Second;
    public Text BestHour;
    public Text BestMinute;
    public Text BestSecond;
    public int hour;
    public int minute;
    public int second;
    public float timer; 

    public bool hasarrived;
    public int Score;

    void Update()
    {
        if (hasarrived)
        {
            return;
        }
        else
        {
            // The Text fields are written before the count advances, so they show the value from
            // the previous frame.
            Hour.text = hour.ToString();
            Minute.text = minute.ToString();
            Second.text = second.ToString();
            timer += Time.deltaTime;
            // At most one second is added per frame; any time beyond that stays in timer and is
            // used on later frames.
            if (timer>=1)
            {
                second+=1;
                timer -= 1;
            }
            if (second>=60)
            {
                minute += 1;
                second = 0;
            }
            if (minute>=60)
            {
                hour += 1;
                minute = 0;
            }
            // Hours wrap from 99 back to 0.
            if (hour>=99)
            {
                hour = 0;
            }
            // Total seconds, e.g. 1 hour, 2 minutes, 3 seconds gives 3600 + 120 + 3 = 3723.
            Score = hour * 60 * 60 + minute * 60 + second;
        }
       
    }
    private string timeStr = string.Empty;
}
