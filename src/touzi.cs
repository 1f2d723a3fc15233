/*
 * Runs a nine-face dice roll and pays out its result. 随机() draws the result with 获取随机值 and starts
 * the roll. Update then calls 切换显示 about every 0.1 s, and each call shows the next face. Once 1.5
 * s have passed since the start, the roll stops on the first shown face that equals the result,
 * and the stop time goes into 退出值. About 1.2 s after the stop, Update handles the outcome on the
 * player component found on "GM", taking the branch set by 类型. Start must run before 随机, because
 * drawing a result reads GameplayPlayer.
 */
using UnityEngine;

public class touzi : MonoBehaviour
{
    //类型：1-爆炸，2-金币
    public int 类型;
    /// <summary>
    /// Result of the roll, from 1 to 9; it is both the face the roll stops on and the key for the
    /// payout in 获取金币.
    /// </summary>
    public int 随机值;
    /// <summary>
    /// Time of the last face switch; together with the 0.1 s check in Update it sets how fast the
    /// faces cycle.
    /// </summary>
    public float preTime;
    /// <summary>
    /// Face to show on the next switch, cycling 1 to 9 and wrapping back to 1.
    /// </summary>
    public int 切换值;
    public player GameplayPlayer;
    /// <summary>
    /// Time 随机() was called; the roll may not stop until 1.5 s after it.
    /// </summary>
    public float 开始;
    public bool 开始随机了;
    /// <summary>
    /// -666 means no outcome is pending; any value above 1 is the Time.time at which the roll
    /// stopped.
    /// </summary>
    public float 退出值;
    // Start is called before the first frame update
    void Start()
    {
        退出值 = -666;
        开始随机了 = false;
        切换值 = 1;
        // Found by name, so a "GM" object with a player component must exist before this runs.
        GameplayPlayer = GameObject.Find("GM").GetComponent<player>();

    }

    // Update is called once per frame
    void Update()
    {
        if (开始随机了)
        {
            // Faces change only when more than 0.1 s has passed, so the speed does not depend on
            // frame rate: at 60 fps the face changes about every seventh frame.
            if(Time.time- preTime > 0.1f)
            {
                preTime = Time.time;
                切换显示();
            }
        }

        if (退出值 > 1)
        {
            // Example: a roll that stops at 3.0 s is handled on the first frame after 4.2 s, and
            // resetting to -666 makes sure it is handled only once.
            if (Time.time - 退出值 > 1.2f)
            {
                退出值 = -666;
                if (类型 == 1)
                {
                    GameplayPlayer.退骰子();
                    GameplayPlayer.按类型爆炸(随机值);
                }
                else if(类型 == 2)
                {
                    int jb = 获取金币();
                    
                    GameplayPlayer.mui.语音播报(jb);
                    // Credits five times the amount: a result of 5 gives jb = 1000, which adds
                    // 5000.
                    GameplayPlayer.金币 += jb * 5;
                    GameplayPlayer.同步金币();
                    if (随机值 > 2)
                    {
                        GameplayPlayer.等级骰子退出();
                        GameplayPlayer.等级提升退出事件 = false;
                    }
                    else
                    {
                        GameplayPlayer.等级提升退出事件 = true;
                    }
                }
            }
        }
    }
    private int 获取金币()
    {
        // Only the paying results 3 to 9 spawn 结算金币 under the Canvas of mui, at a fixed local
        // position and unit scale.
        if(随机值 > 2)
        {
            GameObject go = Instantiate(GameplayPlayer.结算金币);
            go.transform.parent = GameplayPlayer.mui.transform.Find("Canvas").transform;//设置为Canvas的子物体
            go.transform.localPosition = new Vector3(-126.6f, 82.4f);
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        switch (随机值)
        {
            // Results 1 and 2 call ShowAd(4) and pay nothing.
            case 1:
                GameObject.Find("广告").GetComponent<Example>().ShowAd(4);
                return 0;
            case 2:
                GameObject.Find("广告").GetComponent<Example>().ShowAd(4);
                return 0;
            case 3:
                return 10;
            case 4:
                return 100;
            case 5:
                return 1000;
            case 6:
                return 10000;
            case 7:
                return 100000;
            case 8:
                return 1000000;
            case 9:
                return 10000000;
            default:
                return 0;
        }
    }
    public void 随机()
    {
        开始 = Time.time;
        随机值 = 获取随机值();
        开始随机了 = true;
        切换值 = 1;
        SoundManager.Instance.PlayEffect(SoundName.骰子, 1);
    }
    public int 获取随机值()
    {
        // The int overload leaves out the upper bound, so a runs from 1 to 9999, and each band's
        // share of 9999 is its chance; for example, 1 to 1799 gives 1, about 18%.
        int a = Random.Range(1, 10000);
        if (a < 1800)
        {
            return 1;

        }
        else if (a < 4000)
        {
            // This band gives 2 unless 广告开关 equals this exact value, in which case it gives 3.
            if(GameplayPlayer.广告开关 != 4876315)
            {
                return 2;
            }
            return 3;
        }
        else if (a < 5000)
        {
            return 3;

        }
        else if (a < 5500)
        {
            return 4;
        }
        else if (a < 7000)
        {
            return 5;
        }
        else if (a < 8000)
        {
            return 6;
        }
        else if (a < 9000)
        {
            return 7;
        }
        else if (a < 9500)
        {
            return 8;
        }
        else if (a < 10000)
        {
            return 9;
        }
        return 3;
    }
    public void 切换显示()
    {
        关闭所有();
        switch (切换值)
        {
            case 1:
                this.gameObject.transform.Find("Image").transform.Find("1").GetComponent<CanvasGroup>().alpha= 1;
                break;
            case 2:
                this.gameObject.transform.Find("Image").transform.Find("2").GetComponent<CanvasGroup>().alpha = 1;
                break;
            case 3:
                this.gameObject.transform.Find("Image").transform.Find("3").GetComponent<CanvasGroup>().alpha = 1;
                break;
            case 4:
                this.gameObject.transform.Find("Image").transform.Find("4").GetComponent<CanvasGroup>().alpha = 1;
                break;
            case 5:
                this.gameObject.transform.Find("Image").transform.Find("5").GetComponent<CanvasGroup>().alpha = 1;
                break;
            case 6:
                this.gameObject.transform.Find("Image").transform.Find("6").GetComponent<CanvasGroup>().alpha = 1;
                break;
            case 7:
                this.gameObject.transform.Find("Image").transform.Find("7").GetComponent<CanvasGroup>().alpha = 1;
                break;
            case 8:
                this.gameObject.transform.Find("Image").transform.Find("8").GetComponent<CanvasGroup>().alpha = 1;
                break;
            case 9:
                this.gameObject.transform.Find("Image").transform.Find("9").GetComponent<CanvasGroup>().alpha = 1;
                break;
        }
        // The check comes after the face is shown, so the roll always stops with the result
        // visible; after 1.5 s it stops within one nine-face cycle.
        if(Time.time - 开始 > 1.5f)
        {
            if (切换值 == 随机值)
            {
                开始随机了 = false;
                退出值 = Time.time;
            }
        }
        切换值++;
        if(切换值 > 9)
        {
            切换值 = 1;
        }
    }
    public void 关闭所有()
    {
        // Every face is hidden through CanvasGroup alpha before one is shown, so only one face is
        // ever visible.
        this.gameObject.transform.Find("Image").transform.Find("1").GetComponent<CanvasGroup>().alpha = 0;
        this.gameObject.transform.Find("Image").transform.Find("2").GetComponent<CanvasGroup>().alpha = 0;
        this.gameObject.transform.Find("Image").transform.Find("3").GetComponent<CanvasGroup>().alpha = 0;
        this.gameObject.transform.Find("Image").transform.Find("4").GetComponent<CanvasGroup>().alpha = 0;
        this.gameObject.transform.Find("Image").transform.Find("5").GetComponent<CanvasGroup>().alpha = 0;
        this.gameObject.transform.Find("Image").transform.Find("6").GetComponent<CanvasGroup>().alpha = 0;
        this.gameObject.transform.Find("Image").transform.Find("7").GetComponent<CanvasGroup>().alpha = 0;
        this.gameObject.transform.Find("Image").transform.Find("8").GetComponent<CanvasGroup>().alpha = 0;
        this.gameObject.transform.Find("Image").transform.Find("9").GetComponent<CanvasGroup>().alpha = 0;
    }
    public void 开始随机()
    {

    }
}
