/*
 * Starts Unity Ads with the game id and test flag set in the inspector, and offers methods to show
 * an interstitial or a rewarded video. Only a finished rewarded video reaches the player component
 * on "GM", through 获取3倍金币回调.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class unityadss : MonoBehaviour
{
    public string gameid;
    public bool textmode;
    public player GamePlayer;
    // Start is called before the first frame update
    void Start()
    {
        Advertisement.Initialize(gameid, textmode);
        GamePlayer = GameObject.Find("GM").GetComponent<player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void 显示插屏()
    {
        Advertisement.Show();
    }
    public void 显示奖励()
    {
        // When the "rewardedVideo" placement is not ready, nothing is shown and no callback comes.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = 回调 };
            Advertisement.Show("rewardedVideo", options);
        }
    }
    public void 回调(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
            // A failed or skipped video gives no reward.
            case ShowResult.Skipped:
                break;
            case ShowResult.Finished:
                // The reference is looked up again if it is null, for example when the callback
                // arrives before Start has set it.
                if(GamePlayer == null)
                {
                    GamePlayer = GameObject.Find("GM").GetComponent<player>();
                }
                GamePlayer.获取3倍金币回调();
                break;
        }
    }
}
