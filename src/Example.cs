using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

/// <summary>
/// The ad and event component on "广告". Each ad shown counts in the player's 今日广告次数 (a red
/// packet's also in 每日广告限制 and 红包广告); 广告次数.x counts rewarded ads and .y plain ones.
/// </summary>
public class Example : MonoBehaviour
{
    public string gameId;
    public bool testMode;
    public bool 网络状态;

    public void PreloadAd()
    {
        Advertisement.Initialize(gameId, testMode);
        网络状态 = Application.internetReachability != NetworkReachability.NotReachable;
    }

    public void Show插屏广告()
    {
        Advertisement.Show();
        计数(0, false);
    }

    /// <summary>
    /// 插屏 false: a rewarded video whose Finished result gives the reward of 类型 (1 triple coins,
    /// 2 red packet, 4 level box closed). Otherwise a plain ad with nothing after it.
    /// </summary>
    public void ShowAd(int 类型, bool 插屏 = true)
    {
        if (插屏)
        {
            Show插屏广告();
            return;
        }
        计数(类型, true);
        Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = result => 发放奖励(类型, result) });
    }

    void 发放奖励(int 类型, ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }
        player pl = GameObject.Find("GM").GetComponent<player>();
        switch (类型)
        {
            case 1:
                pl.获取3倍金币回调();
                break;
            case 2:
                pl.红包获得();
                break;
            case 4:
                pl.等级退出();
                break;
        }
    }

    void 计数(int 类型, bool 奖励)
    {
        player pl = GameObject.Find("GM").GetComponent<player>();
        pl.今日广告次数++;
        if (类型 == 2)
        {
            pl.每日广告限制++;
            pl.红包广告++;
        }
        if (奖励)
        {
            pl.广告次数.x++;
        }
        else
        {
            pl.广告次数.y++;
        }
        pl.保存金币();
    }

    public void 发送事件(string 事件, int 值)
    {
        Analytics.CustomEvent(事件, new Dictionary<string, object> { { "value", 值 } });
    }
}
