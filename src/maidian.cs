/*
 * Static wrappers that send a named design event to GameAnalytics, with an optional numeric value
 * such as level time; the two-argument form also logs both values.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.UI;

public static class maidian
{
    /// <summary>
    /// 打点函数，exe：GameDataAcquires("stageone");
    /// </summary>
    public static void GameDataAcquires(string str)
    {       
        GameAnalytics.NewDesignEvent(str);        
    }
    //这是关卡式用的方法，exe：GameDataAcquires(“关卡序号”,游戏所用时间);
    public static void GameDataAcquires(string str,float GameTime)
    {
        Debug.Log(str);
        Debug.Log(GameTime);
        GameAnalytics.NewDesignEvent(str, GameTime);
    }

}
