/*
 * Runs a single-screen drop-and-merge coin game in Unity, together with its persistent progress
 * and its reward screens. During play, Update hands input to 操作 and UI操作. These hold a ball at the
 * top, let the pointer drag it sideways and drop it through 发射, then refill the next-ball preview.
 * 游戏结束 moves 游戏状态 to 1, after which Update explodes the balls under 主体 one at a time, opens the
 * settlement, and waits for 获取金币 or 获取3倍金币回调 to credit the round, queue the spoken amount and
 * reload the scene. Coins, level, daily counters and toggles are saved to PlayerPrefs by 保存金币 and
 * loaded by 读取金币, with each long split into a high and a low int around 100000000. Ads, analytics
 * events and the network flag go through the Example component on the object named "广告".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    /// <summary>
    /// Set to Time.time in Start; Update does nothing at all until 1.2 seconds after this moment.
    /// </summary>
    public float 等待时间;
    /// <summary>
    /// Moment voice playback was started by 开始播放语音; the first clip from 语音表 waits 1.2 seconds after
    /// it.
    /// </summary>
    public float 播报等待时间;

    /// <summary>
    /// Best single-round settlement (mui.金币), raised in state 2 and saved as goldtopr/goldtopl.
    /// </summary>
    public long 最高金币;
    /// <summary>
    /// Stored at five times the spent scale: purchases compare prices with 金币/5 and deduct price*5,
    /// credits add amount*5, and 获取金币真值 divides by 5000 for titles and the header.
    /// </summary>
    public long 金币;
    public int 游戏状态; //0为初始    1为爆炸     2结算    3结算中  4. 到账
    public float 特效大小;
    public GameObject 出现特效;
    /// <summary>
    /// True once the preview icon 球数量 has grown back to full scale; 操作 and 发射 need it before a new
    /// ball can appear.
    /// </summary>
    public bool 冷却时间; 
    public GameObject[] 球;
    public float 持续位置;
    public GameObject 主体;
    public CoinUi mui;
    public GameObject 等待球;
    public GameObject 球数量;
    public GameObject 等待球obj;
    public float 等待球变大;
    Vector2[] 等待球位置;
    /// <summary>
    /// Index of the next ball: 0–4 from 获取随机球 picks from 球, while 10–12 set by a purchase pick 道具
    /// at index minus 10.
    /// </summary>
    int 当前随机类型;
    /// <summary>
    /// True while 出现球 is hanging at the top waiting to be dropped.
    /// </summary>
    bool 已出现球;
    GameObject 出现球;
    public GameObject 结算;
    public GameObject 结算金币;
    public float 开始下一局;

    public GameObject 开场动画;
    public GameObject 称号动画;

    /// <summary>
    /// First-purchase prices, with x for the black hole ball, y for lightning and z for devour;
    /// reset to 100 each in Start, so each scene load starts them over.
    /// </summary>
    public Vector3 道具消耗;
    public Sprite[] 道具图;

    public GameObject[] 道具;

    float 上一次爆炸;

    /// <summary>
    /// Base for item prices after the first purchase; set once in 读取金币 to 金币/5, capped at
    /// 500000000.
    /// </summary>
    public long 道具增长;

    public Text[] 道具显示;

    /// <summary>
    /// Per-item purchase counts, x/y/z as in 道具消耗; not saved, so they restart with every scene
    /// load.
    /// </summary>
    public Vector3 道具使用次数;

    public GameObject[] 勾;
    public GameObject 任务栏;
    public GameObject 最高分;
    int 语音播报次序;
    /// <summary>
    /// Clips are appended from the unit clip towards the leading digit, and Update plays them from
    /// the last index down to 0.
    /// </summary>
    List<SoundName> 语音表;
    bool 开始播报语音了;
    float 上次播报时间;
    public float 播报间隔时间;


    public GameObject[] 粒子系统;
    /// <summary>
    /// Every ad branch in this class is skipped while this holds 4876315; any other value counts as
    /// ads on.
    /// </summary>
    public int 广告开关;

    public int 连击;
    public float 上一次连击;

    public Vector2 广告次数;

    public int 爆炸模式;
    public Text 爆炸t;

    public GameObject 骰子;
    public int 游玩次数;
    public GameObject 提示;
    public Text 提示信息;
    public int 激活码次数;
    //检测激活码  是否存在重复
    public List<string> 保存的激活码;
    public int 等级;
    public int 经验;

    public Text 当前等级;
    public Text 下一等级;
    public Slider 经验条;
    public GameObject 等级框;

    public GameObject 红包界面;
    public Text 红包金币;
    public Text 红包rmb;
    public long 红包金币总数;
    public int 红包次数;

    public GameObject 红包实体;

    public int 版本号;

    public int 等级广告;
    public int 红包广告;

    public int 今日登录;
    public int 今日广告次数;
    public int 已持续时间;

    public int 年;
    public int 月;
    public int 日;

    public int 今日记录;
    public int 推送日期持续;

    public GameObject 广告描述;
    public GameObject 爆炸描述;

    public long 最高总金币;
    public GameObject 新手;
    public int 广告数据;

    public GameObject 打开网络;
    public GameObject 打开提现;
    public int 每日分享;
    public int 首次;
    public int 每日广告限制;
    public GameObject 等级骰子;
    public Text 红包广告次数;
    public Text 激活码;
    public GameObject 兑换码界面;
    public Text 兑换码ty;

    private void Awake()
    {
        // Initialised in Awake so SoundManager is ready before any Start or Update plays an
        // effect.
        SoundManager.Instance.Init();
    }
    void Start()
    {
        // Enlarges the orthographic view on tall screens, 2*0.0022645 per pixel above 1920; for
        // example, a height of 2340 gives 9.55 + 420*0.004529 ≈ 11.45.
        if (Screen.height >= 1920)
        {
            GameObject.Find("Main Camera").GetComponent<Camera>().orthographicSize = 9.55f + (Screen.height - 1920) * 0.0022645f * 2;//1920
        }

        开始播报语音了 = false;
        语音播报次序 = 0;
        游戏状态 = 0;
        mui = GameObject.Find("UI").GetComponent<CoinUi>();
        道具消耗 = new Vector3(100, 100, 100);
        道具使用次数 = new Vector3(0, 0, 0);
        等待球位置 = new Vector2[2];
        等待球位置[0].x = 1.8f * 60;
        等待球位置[1].x = 0.1f * 60;
        当前随机类型 = 0;
        初始化球();
        已出现球 = false;
        等待时间 = Time.time;
        广告次数 = new Vector2(0, 0);
        // Defaults applied before loading: 等级 stays 1 only when "lv" is missing, because it is
        // passed as the GetInt default, while the other two are overwritten by stored values.
        等级 = 1;
        今日登录 = 1;
        今日广告次数 = 0;
        // 读取金币 adds the stored halves onto the fields with +=, so those fields must be zero here
        // for the saved totals to load unchanged.
        读取金币();
        开场动画.GetComponent<Animator>().Play("开场", 0, 0);
        GameObject.Find("广告").GetComponent<Example>().PreloadAd();

        GameObject.Find("广告").GetComponent<Example>().发送事件("", 游玩次数);
        开局生成();
        等级提升退出事件 = false;
    }

    /// <summary>
    /// Explodes every resting, already-dropped ball of the given type in one pass and credits each
    /// one's 获得金币 to the round total. Setting 合并状态 to 1 keeps later passes from selecting the same
    /// ball again.
    /// </summary>
    public void 按类型爆炸(int type)
    {
        foreach (Transform tran in 主体.transform)
        {
            if (tran.gameObject.GetComponent<Ball>().合并状态 == 0 && tran.gameObject.GetComponent<Ball>().类型 == type && !tran.gameObject.GetComponent<Ball>().等待)
            {
                上一次爆炸 = Time.time;
                tran.gameObject.GetComponent<Ball>().目标位置 = tran.position;
                tran.gameObject.GetComponent<Ball>().合并状态 = 1;
                tran.gameObject.GetComponent<Ball>().ui.增加金币(tran.gameObject.GetComponent<Ball>().获得金币());
                tran.gameObject.GetComponent<Ball>().爆炸();//爆炸;
                tran.gameObject.GetComponent<Ball>().爆炸金币显示();
            }
        }
        SoundManager.Instance.PlayEffect(SoundName.闪电, 1);
    }

    public bool 等级提升退出事件;

    void Update()
    {
        #region 动画重播
        // This early return also holds back the state machine and input for the first 1.2 seconds
        // of the scene.
        if (Time.time - 等待时间 < 1.2f)
        {
            return;
        }
        var st = 称号动画.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
        if (!st.IsName("称号"))
        {
            称号动画.GetComponent<Animator>().Play("称号", 0, 0);
        }
        // The checks run from low to high, so the highest threshold passed wins; for example, a
        // 获取金币真值 of 2,000,000 passes the 10,000 and 1,000,000 tests and ends as "百万富翁！".
        if (获取金币真值() > 1000 * 10)
        {
            称号动画.transform.Find("1").GetComponent<Text>().text = "万元户！";
        }
        if (获取金币真值() > 1000 * 1000)
        {
            称号动画.transform.Find("1").GetComponent<Text>().text = "百万富翁！";
        }
        if (获取金币真值() > 1000 * 10000)
        {
            称号动画.transform.Find("1").GetComponent<Text>().text = "千万富翁！";
        }
        if (获取金币真值() > 1000 * 100000)
        {
            称号动画.transform.Find("1").GetComponent<Text>().text = "一个小目标！";
        }
        if (获取金币真值() > 1000 * 1000000)
        {
            称号动画.transform.Find("1").GetComponent<Text>().text = "对钱不感兴趣！";
        }
        if (获取金币真值() > 1000L * 10000000)
        {
            称号动画.transform.Find("1").GetComponent<Text>().text = "富可敌国！";
        }
        if (获取金币真值() > 1000L * 100000000)
        {
            称号动画.transform.Find("1").GetComponent<Text>().text = "一人之下！";
        }
        #endregion
        #region 播报三段参数
        // Plays one clip every 播报间隔时间 seconds, counting 语音播报次序 down from the end of the queue; at
        // -1 the queue is cleared, and state 4 also watches for that -1.
        if (开始播报语音了 && Time.time - 播报等待时间 > 1.2f && Time.time - 上次播报时间 > 播报间隔时间)
        {
            SoundManager.Instance.PlayEffect(语音表[语音播报次序--]);
            if (语音播报次序 == -1)
            {
                语音表.Clear();
                开始播报语音了 = false;
            }
            上次播报时间 = Time.time;
        }
        #endregion
        #region 更新经验条
        if (游戏状态 == 0)
        {
            // One level per 150 experience; 经验 is set back to 0 rather than reduced, so any excess
            // above 150 is dropped. Every fifth level also sends an analytics event.
            if (经验 >= 150)
            {
                等级++;
                经验 = 0;
                同步经验条();
                保存金币();
                等级框.GetComponent<Animator>().Play("等级提升", 0, 0);
                等级框.transform.Find("1").transform.Find("等级").GetComponent<Text>().text = "Lv" + 等级.ToString();
                if (等级 % 5 == 0)
                {
                    GameObject.Find("广告").GetComponent<Example>().发送事件("z最高等级" + 等级.ToString(), 等级);
                }
            }
            else
            {
                经验条.value = 经验 / 150f;
            }
        }
        #endregion
        // Each pass removes at most one regular ball, credits it and breaks out, which spaces
        // explosions at least 0.1 s apart. Red packets (类型 100) met earlier in the same pass
        // explode without any credit, and the loop continues past them.
        if (游戏状态 == 1 && Time.time - 上一次爆炸 > 0.1f)
        {
            foreach (Transform tran in 主体.transform)
            {
                if (tran.gameObject.GetComponent<Ball>().合并状态 == 0 && tran.gameObject.GetComponent<Ball>().类型 != 100)
                {
                    上一次爆炸 = Time.time;
                    tran.gameObject.GetComponent<Ball>().目标位置 = tran.position;
                    tran.gameObject.GetComponent<Ball>().合并状态 = 1;
                    tran.gameObject.GetComponent<Ball>().ui.增加金币(tran.gameObject.GetComponent<Ball>().获得金币());
                    tran.gameObject.GetComponent<Ball>().爆炸();//爆炸;
                    SoundManager.Instance.PlayEffect(SoundName.黑洞, 1);
                    tran.gameObject.GetComponent<Ball>().爆炸金币显示();
                    break;
                }
                else
                {
                    if (tran.gameObject.GetComponent<Ball>().类型 == 100)
                    {
                        上一次爆炸 = Time.time;
                        tran.gameObject.GetComponent<Ball>().目标位置 = tran.position;
                        tran.gameObject.GetComponent<Ball>().合并状态 = 1;
                        tran.gameObject.GetComponent<Ball>().爆炸();    //爆炸;
                        SoundManager.Instance.PlayEffect(SoundName.黑洞, 1);
                        tran.gameObject.GetComponent<Ball>().爆炸金币显示();
                    }
                }
            }
            // State 2 is reached only once 主体 has no children left, so the settlement waits until
            // every exploded ball has been removed.
            if (主体.transform.childCount == 0)
            {
                游戏状态 = 2;
            }
        }
        // State 2 runs once: it moves on to 3 at once, shows the settlement, builds the voice
        // queue for mui.金币 and updates the best round.
        if (游戏状态 == 2)
        {
            游戏状态 = 3;
            结算.GetComponent<Animator>().Play("结算", 0, 0);
            SoundManager.Instance.PlayEffect(SoundName.结束, 1);
            同步结算金币();
            语音播报(mui.金币);
            if (mui.金币 > 最高金币)
            {
                最高金币 = mui.金币;
            }
        }
        // State 3 blocks everything below until a claim button moves the game to state 4.
        if (游戏状态 == 3)
        {
            return;
        }
        if (游戏状态 == 4)
        {
            // In state 4, the exit animation starts after 5 seconds and the scene reloads after 6,
            // which resets every non-persisted field.
            if (Time.time - 开始下一局 > 5)
            {
                var sts = 开场动画.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
                if (!sts.IsName("退场"))
                {
                    开场动画.GetComponent<Animator>().Play("退场", 0, 0);
                }
            }
            if (Time.time - 开始下一局 > 6)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            // Once playback ends, the start time is shifted so that exactly 5.5 s appear to have
            // passed, leaving 0.5 s to the reload; for example, at 2 s elapsed it moves back by
            // 3.5. Setting 1000 makes this branch run only once.
            if (语音播报次序 == -1)
            {
                开始下一局 -= 6 - (Time.time - 开始下一局) - 0.5f;
                语音播报次序 = 1000;
                游玩次数++;
                保存金币();
            }
            return;
        }
        // Only state 0 reaches player input.
        if (游戏状态 >= 1)
        {
            return;
        }
        操作();
        UI操作();
    }

    public void 同步经验条()
    {
        当前等级.text = "Lv" + 等级.ToString();
        下一等级.text = "Lv" + (等级 + 1).ToString();
        经验条.value = 经验 / 150f;
    }

    /// <summary>
    /// With 等级提升退出事件 set, this shows ad type 4; otherwise it rolls the level dice. After 5 counted
    /// level ads, Range(1, 3) forces the dice value to 1 or 2. The counter only grows while ads are
    /// on.
    /// </summary>
    public void 等级提升退出()
    {
        if (等级提升退出事件)
        {
            GameObject.Find("广告").GetComponent<Example>().ShowAd(4, false);
        }
        else
        {
            等级骰子.GetComponent<Animator>().Play("出骰子2", 0, 0);
            等级骰子.GetComponent<touzi>().随机();
            if (等级广告 >= 5)
            {
                等级骰子.GetComponent<touzi>().随机值 = UnityEngine.Random.Range(1, 3);
            }
            else
            {
                if (广告开关 != 4876315)
                {
                    等级广告++;
                    保存金币();
                }
            }
        }
    }

    public void 等级骰子退出()
    {
        等级提升退出事件 = false;
        退骰子2();
        等级框.GetComponent<Animator>().Play("等级提升退出", 0, 0);
    }

    public void 等级退出()
    {
        等级提升退出事件 = false;
        退骰子2();
        等级框.GetComponent<Animator>().Play("等级提升退出", 0, 0);
    }

    /// <summary>
    /// Only the highest non-zero 万 group is read aloud, followed by its unit; for example,
    /// 3,050,000 gives 个=0, 万万=305, so the queue gets 元, 万, then 计算值(305). An amount below 1 queues
    /// only 元.
    /// </summary>
    public void 语音播报(long 金额)
    {
        if (语音表 != null)
        {
            语音表.Clear();
        }
        语音表 = new List<SoundName>();
        long 个 = 金额 % 10000;
        long 万 = 金额 / 10000;
        long 万万 = 万 % 10000;
        long 万万万 = 万 / 10000 % 10000;
        语音表.Add(SoundName.语音元);
        if (万万万 > 0)
        {
            语音表.Add(SoundName.语音亿);
            计算值(万万万);
        }
        else
        {
            if (万万 > 0)
            {
                语音表.Add(SoundName.语音万);
                计算值(万万);
            }
            else
            {
                if (个 > 0)
                {
                    计算值(个);
                }
            }
        }
    }

    /// <summary>
    /// 反转字符串  
    /// </summary>
    /// <param name="text">string：需要反转的字符串</param>
    /// <returns>string：反转后的字符串</returns>
    public string ReverseA(string text)
    {
        char[] c = text.ToCharArray();
        string str = string.Empty;
        for (int i = c.Length - 1; i > -1; i--)
        {
            str += c[i].ToString();
        }
        return str;
    }

    /// <summary>
    /// Walks the digits from the lowest up and appends clips in reverse order. Each non-zero digit
    /// adds its place clip (十/百/千) before the digit clip, and a run of zeros adds one 零 only after
    /// a non-zero lower digit. For example, 305 adds 5, 零, 百, 3, which plays back as 3 百 零 5.
    /// </summary>
    void 计算值(long 值)
    {
        bool 不读零 = true;
        long yu = 0;
        int 次数 = 0;
        bool 本位为零 = false;
        for (; 值 != 0; 值 = 值 / 10)
        {
            if (次数 == 1)
            {
                if (值 % 10 != 0)
                {
                    语音表.Add(SoundName.语音十);
                }
            }
            if (次数 == 2)
            {
                if (值 % 10 != 0)
                {
                    语音表.Add(SoundName.语音百);
                }
            }
            if (次数 == 3)
            {
                if (值 % 10 != 0)
                {
                    语音表.Add(SoundName.语音千);
                }
            }
            if (值 == 0)
            {
                return;
            }
            if (值 % 10 != 0)
            {
                yu = 值 % 10;
                if (不读零)
                {
                    不读零 = false;
                    本位为零 = false;
                }
            }
            else
            {
                if (值 != 0)
                {
                    if (不读零 == false)
                    {
                        语音表.Add(SoundName.语音0);
                        不读零 = true;
                        本位为零 = true;
                    }
                    else
                    {
                        本位为零 = true;
                    }
                }
                else
                {
                    本位为零 = true;
                }
            }
            if (!本位为零)
            {
                语音表.Add(获取语音值((int)yu));
            }
            次数++;
        }
        次数 = 0;
    }

    /// <summary>
    /// Maps 1–9 to their clips; 0 and any other value fall to 语音0.
    /// </summary>
    SoundName 获取语音值(int 数字)
    {
        switch (数字)
        {
            case 1:
                return SoundName.语音1;
            case 2:
                return SoundName.语音2;
            case 3:
                return SoundName.语音3;
            case 4:
                return SoundName.语音4;
            case 5:
                return SoundName.语音5;
            case 6:
                return SoundName.语音6;
            case 7:
                return SoundName.语音7;
            case 8:
                return SoundName.语音8;
            case 9:
                return SoundName.语音9;
            default:
                return SoundName.语音0;
        }
    }

    /// <summary>
    /// Passing true triples mui.金币 itself, not just the text. Integer division truncates the shown
    /// amount; for example, 123,456,789 shows as "1 亿元".
    /// </summary>
    public void 同步结算金币(bool 三倍 = false)
    {
        if (三倍)
        {
            mui.金币 *= 3;
        }
        if (mui.金币 >= 100000000)
        {
            mui.结算金币.text = (mui.金币 / 100000000).ToString() + " 亿元";
        }
        else if (mui.金币 >= 10000)
        {
            mui.结算金币.text = (mui.金币 / 10000).ToString() + " 万元";
        }
        else
        {
            mui.结算金币.text = mui.金币.ToString() + " 元";
        }
    }

    /// <summary>
    /// Refreshes the checkmarks, the ad description, the ad button and the explode label every time
    /// the task panel opens.
    /// </summary>
    public void 打开任务栏()
    {
        SoundManager.Instance.PlayEffect(SoundName.划过, 1);
        任务栏.GetComponent<Animator>().Play("任务出现", 0, 0);
        同步勾勾();
        默认广告描述();
        同步广告按钮();
        同步爆炸();
    }

    public void 关闭任务栏()
    {
        SoundManager.Instance.PlayEffect(SoundName.划过, 1);
        任务栏.GetComponent<Animator>().Play("任务退出", 0, 0);
    }

    /// <summary>
    /// Uses the same thresholds as the title text in Update; checkmarks are only ever switched on
    /// here.
    /// </summary>
    public void 同步勾勾()
    {
        if (获取金币真值() > 1000 * 10)
        {
            勾[0].SetActive(true);
        }
        if (获取金币真值() > 1000 * 1000)
        {
            勾[1].SetActive(true);
        }
        if (获取金币真值() > 1000 * 10000)
        {
            勾[2].SetActive(true);
        }
        if (获取金币真值() > 1000 * 100000)
        {
            勾[3].SetActive(true);
        }
        if (获取金币真值() > 1000 * 1000000)
        {
            勾[4].SetActive(true);
        }
        if (获取金币真值() > 1000L * 10000000)
        {
            勾[5].SetActive(true);
        }
        if (获取金币真值() > 1000L * 100000000)
        {
            勾[6].SetActive(true);
        }
    }

    //开始播报语音
    public void 开始播放语音()
    {
        // Must follow 语音播报, which fills 语音表; playback starts at the last index because the queue
        // was built in reverse.
        开始播报语音了 = true;
        SoundManager.Instance.PlayEffect(SoundName.语音头);
        语音播报次序 = 语音表.Count - 1;
        播报等待时间 = Time.time;
    }

    /// <summary>
    /// Claims the round at the normal rate. The state-4 guard makes repeated taps do nothing. When
    /// ads are on there is an 8500-in-10000 chance of an interstitial. The round total is credited
    /// only when Example reports a network and 网络监测 agrees. The voice queue was already built when
    /// state 2 ran.
    /// </summary>
    public void 获取金币()
    {
        if (游戏状态 == 4)
        {
            return;
        }
        if (广告开关 != 4876315)
        {
            if (UnityEngine.Random.Range(0, 10000) < 8500)
            {
                GameObject.Find("广告").GetComponent<Example>().Show插屏广告();
            }
        }

        开始下一局 = Time.time;
        游戏状态 = 4;
        GameObject game = Instantiate(结算金币);
        game.transform.parent = mui.transform.Find("Canvas").transform;
        game.transform.localPosition = new Vector3(-126.6f, 82.4f, 0);
        game.transform.localScale = new Vector3(1f, 1f, 1);
        if (GameObject.Find("广告").GetComponent<Example>().网络状态 && 网络监测())
        {
            金币 += (mui.金币 * 5);
        }
        保存金币();
        同步金币();
        开始播放语音();
        SoundManager.Instance.PlayEffect(SoundName.到账, 1);
    }

    /// <summary>
    /// Credits an arbitrary amount with voice and sound; used by 奖励发放. Like 获取金币, it credits only
    /// when both network checks pass.
    /// </summary>
    public void 增加金币(long size)
    {
        语音播报(size);
        if (GameObject.Find("广告").GetComponent<Example>().网络状态 && 网络监测())
        {
            金币 += (size * 5);
        }
        保存金币();
        同步金币();
        开始播放语音();
        SoundManager.Instance.PlayEffect(SoundName.到账, 1);
    }

    public void 获取3倍金币()
    {
        // Ad type 1 requests the tripled claim; 获取3倍金币回调 carries out the claim itself.
        GameObject.Find("广告").GetComponent<Example>().ShowAd(1, false);
    }

    /// <summary>
    /// Tripled claim: the voice queue is rebuilt before the state check, and the credit skips the
    /// network test. For example, a round total of 2000 becomes 6000, so 金币 grows by 30000.
    /// </summary>
    public void 获取3倍金币回调()
    {
        语音播报(mui.金币 * 3);
        if (游戏状态 == 4)
        {
            return;
        }
        同步结算金币(true);
        开始下一局 = Time.time;
        游戏状态 = 4;
        GameObject game = Instantiate(结算金币);
        game.transform.parent = mui.transform.Find("Canvas").transform;
        game.transform.localPosition = new Vector3(-126.6f, 82.4f, 0);
        金币 += mui.金币 * 5;
        保存金币();
        同步金币();
        开始播放语音();
        SoundManager.Instance.PlayEffect(SoundName.到账, 1);
    }

    public void 读取金币()
    {
        // Each long is rebuilt as high*100000000 + low; for example, gdr 3 and gdl 25 give
        // 300000025.
        金币 += PlayerPrefs.GetInt("gdr") * 100000000L;
        金币 += PlayerPrefs.GetInt("gdl");
        最高总金币 += PlayerPrefs.GetInt("bgdr") * 100000000L;
        最高总金币 += PlayerPrefs.GetInt("bgdl");
        最高金币 += PlayerPrefs.GetInt("goldtopr") * 100000000L;
        最高金币 += PlayerPrefs.GetInt("goldtopl");
        广告开关 += PlayerPrefs.GetInt("g");
        广告次数.x += PlayerPrefs.GetInt("x");
        广告次数.y += PlayerPrefs.GetInt("y");
        爆炸模式 = PlayerPrefs.GetInt("boom");
        游玩次数 = PlayerPrefs.GetInt("pl");
        等级 = PlayerPrefs.GetInt("lv", 等级);
        经验 = PlayerPrefs.GetInt("jy");
        红包次数 = PlayerPrefs.GetInt("hb");
        等级广告 = PlayerPrefs.GetInt("dg");
        红包广告 = PlayerPrefs.GetInt("hg");
        今日广告次数 = PlayerPrefs.GetInt("jgc");
        今日登录 = PlayerPrefs.GetInt("jdl");
        已持续时间 = PlayerPrefs.GetInt("ycx");
        年 = PlayerPrefs.GetInt("sjn");
        月 = PlayerPrefs.GetInt("sjy");
        日 = PlayerPrefs.GetInt("sjr");
        推送日期持续 = PlayerPrefs.GetInt("tsr");
        今日记录 = PlayerPrefs.GetInt("jj");
        广告数据 = PlayerPrefs.GetInt("gggg");
        每日分享 = PlayerPrefs.GetInt("mr");
        首次 = PlayerPrefs.GetInt("sc");
        每日广告限制 = PlayerPrefs.GetInt("mrg");
        // The beginner guide is destroyed after more than three completed rounds.
        if (游玩次数 > 3)
        {
            Destroy(新手);
        }
        // Compares year, then month, then day, and resets the daily counters when today is later
        // than the saved date; a missing date loads as 0, so the first run always resets.
        if (DateTime.Now.Year > 年)
        {
            天数更改();
        }
        else
        {
            if (DateTime.Now.Year == 年)
            {
                if (DateTime.Now.Month > 月)
                {
                    天数更改();
                }
                else
                {
                    if (DateTime.Now.Month == 月)
                    {
                        if (DateTime.Now.Day > 日)
                        {
                            天数更改();
                        }
                    }
                }
            }
        }
        同步经验条();
        获取保存的激活码();

        // Caps the price base at 500000000, so prices stop growing with wealth past that point.
        if (金币 / 5 > 500000000)
        {
            道具增长 = 500000000;
        }
        else
        {
            道具增长 = 金币 / 5;
        }

        if (最高金币 >= 100000000)
        {
            最高分.GetComponent<Text>().text = "最高 " + (最高金币 / 100000000).ToString() + " 亿元";
        }
        else if (最高金币 >= 10000)
        {
            最高分.GetComponent<Text>().text = "最高 " + (最高金币 / 10000).ToString() + " 万元";
        }
        else
        {
            最高分.GetComponent<Text>().text = "最高 " + 最高金币.ToString() + "元";
        }
        同步金币();
    }
    /// <summary>
    /// Writes the new date and 今日记录 at once; the other reset counters are only written by the next
    /// 保存金币.
    /// </summary>
    public void 天数更改()
    {
        今日广告次数 = 0;
        今日记录 = 0;
        今日登录 = 1;
        每日广告限制 = 0;
        每日分享 = 0;
        年 = DateTime.Now.Year;
        月 = DateTime.Now.Month;
        日 = DateTime.Now.Day;
        PlayerPrefs.SetInt("sjn", 年);
        PlayerPrefs.SetInt("sjy", 月);
        PlayerPrefs.SetInt("sjr", 日);
        PlayerPrefs.SetInt("jj", 今日记录);
    }
    /// <summary>
    /// The header divides by 5000 through 获取金币真值, while item prices are shown at the 金币/5 scale.
    /// Each amount switches to 亿 or 万 once it reaches 100000000 or 10000.
    /// </summary>
    public void 同步金币()
    {
        if (获取金币真值() >= 100000000)
        {
            mui.金币t.text = (获取金币真值() / 100000000).ToString() + " 亿";
        }
        else if (获取金币真值() >= 10000)
        {
            mui.金币t.text = (获取金币真值() / 10000).ToString() + " 万";
        }
        else
        {
            mui.金币t.text = 获取金币真值().ToString();
        }
        if (获取黑洞球消耗() >= 100000000)
        {
            道具显示[0].text = (获取黑洞球消耗() / 100000000).ToString() + " 亿元";
        }
        else if (获取黑洞球消耗() >= 10000)
        {
            道具显示[0].text = (获取黑洞球消耗() / 10000).ToString() + " 万元";
        }
        else
        {
            道具显示[0].text = 获取黑洞球消耗().ToString() + " 元";
        }

        if (获取闪电球消耗() >= 100000000)
        {
            道具显示[1].text = (获取闪电球消耗() / 100000000).ToString() + " 亿元";
        }
        else if (获取闪电球消耗() >= 10000)
        {
            道具显示[1].text = (获取闪电球消耗() / 10000).ToString() + " 万元";
        }
        else
        {
            道具显示[1].text = 获取闪电球消耗().ToString() + " 元";
        }

        if (获取吞噬球消耗() >= 100000000)
        {
            道具显示[2].text = (获取吞噬球消耗() / 100000000).ToString() + " 亿元";
        }
        else if (获取吞噬球消耗() >= 10000)
        {
            道具显示[2].text = (获取吞噬球消耗() / 10000).ToString() + " 万元";
        }
        else
        {
            道具显示[2].text = 获取吞噬球消耗().ToString() + " 元";
        }
    }

    public long 获取金币真值()
    {
        // Returns 金币/5000 with truncation, so any internal amount under 5000 shows as 0.
        return 金币 / 5000;
    }

    public void 保存金币()
    {
        #region 统计实名金币
        // Tracks the all-time highest 金币 and sends a bracket label; later tests override earlier
        // ones, so 35,000,000,000 gives "3百亿". Below 10000000 the label stays empty but the event
        // is still sent.
        if (金币 >= 最高总金币)
        {
            最高总金币 = 金币;
            string s = "";
            if (最高总金币 > 10000000)
            {
                s = "1千万";
            }
            if (最高总金币 > 100000000)
            {
                s = "1亿";
            }
            if (最高总金币 > 1000000000)
            {
                s = "10亿";
            }
            if (最高总金币 > 10000000000)
            {
                s = (最高总金币 / 10000000000).ToString() + "百亿";
            }
            if (最高总金币 > 100000000000)
            {
                s = (最高总金币 / 100000000000).ToString() + "千亿";
            }
            GameObject.Find("广告").GetComponent<Example>().发送事件("z最高金币" + s, 0);
        }
        #endregion
        // Each long is saved as its quotient and remainder by 100000000, matching the
        // reconstruction in 读取金币.
        PlayerPrefs.SetInt("goldtopr", (int)(最高金币 / 100000000));
        PlayerPrefs.SetInt("goldtopl", (int)(最高金币 % 100000000));
        PlayerPrefs.SetInt("bgdr", (int)(最高总金币 / 100000000));
        PlayerPrefs.SetInt("bgdl", (int)(最高总金币 % 100000000));
        PlayerPrefs.SetInt("gdr", (int)(金币 / 100000000));
        PlayerPrefs.SetInt("gdl", (int)(金币 % 100000000));
        PlayerPrefs.SetInt("g", 广告开关);
        PlayerPrefs.SetInt("x", (int)广告次数.x);
        PlayerPrefs.SetInt("y", (int)广告次数.y);
        PlayerPrefs.SetInt("boom", 爆炸模式);
        PlayerPrefs.SetInt("pl", 游玩次数);
        PlayerPrefs.SetInt("lv", 等级);
        PlayerPrefs.SetInt("jy", 经验);
        PlayerPrefs.SetInt("hb", 红包次数);
        PlayerPrefs.SetInt("dg", 等级广告);
        PlayerPrefs.SetInt("hg", 红包广告);
        PlayerPrefs.SetInt("jgc", 今日广告次数);
        PlayerPrefs.SetInt("jdl", 今日登录);
        PlayerPrefs.SetInt("ycx", 已持续时间);
        PlayerPrefs.SetInt("sjn", 年);
        PlayerPrefs.SetInt("sjy", 月);
        PlayerPrefs.SetInt("sjr", 日);
        PlayerPrefs.SetInt("jj", 今日记录);
        PlayerPrefs.SetInt("tsr", 推送日期持续);
        PlayerPrefs.SetInt("gggg", 广告数据);
        PlayerPrefs.SetInt("mr", 每日分享);
        PlayerPrefs.SetInt("sc", 首次);
        PlayerPrefs.SetInt("mrg", 每日广告限制);
    }

    /// <summary>
    /// Only moves from play to exploding, so repeated end signals are ignored.
    /// </summary>
    public void 游戏结束()
    {
        if (游戏状态 == 0)
        {
            游戏状态 = 1;
            停止游戏();
        }
    }

    /// <summary>
    /// Removing the colliders and rigidbodies freezes every ball in place for the one-by-one
    /// explosions.
    /// </summary>
    public void 停止游戏()
    {
        foreach (Transform tran in 主体.transform)
        {
            Destroy(tran.gameObject.GetComponent<CircleCollider2D>());
            Destroy(tran.gameObject.GetComponent<Rigidbody2D>());
        }
    }

    //UI操作
    void UI操作()
    {
        if (球数量.transform.localScale.x < 1)
        {
            冷却时间 = false;
            球数量.transform.localScale += new Vector3(等待球变大, 等待球变大) * Time.deltaTime;
        }
        else
        {
            冷却时间 = true;
        }
    }
    //排球操作
    void 操作()
    {
        // Nothing happens while the cooldown is still running and no ball is being held.
        if ((!冷却时间 && !已出现球))
        {
            return;
        }
        if (!已出现球)
        {
            已出现球 = true;
            if (当前随机类型 < 10)
            {
                出现球 = Instantiate(球[当前随机类型]);
            }
            else
            {
                出现球 = Instantiate(道具[当前随机类型 - 10]);
            }
            // The new ball appears at scale 0 and frozen. Except for type 12, it is also a
            // trigger, so it doesn't knock other balls while waiting. 初始化球 then shrinks the icon
            // to 0, which restarts the cooldown and picks the next type.
            出现球.transform.position = new Vector3(0, 7.67f);
            出现球.transform.localScale = new Vector3(0, 0);
            出现球.transform.parent = 主体.transform;
            if (出现球.GetComponent<Ball>().类型 != 12)
            {
                出现球.GetComponent<CircleCollider2D>().isTrigger = true;
            }
            出现球.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            出现球.GetComponent<Ball>().等待 = true;
            初始化球();
            SoundManager.Instance.PlayEffect(SoundName.出现, 1);
            出现红包();
        }
        if (Input.GetMouseButton(0))
        {
            Vector3 mousePos = Input.mousePosition;
            // This fixed depth is used for the screen-to-world conversion; only the resulting x is
            // used.
            mousePos.z = 16.57f;
            // 通过 ScreenToWorldPoint 把实际鼠标的二维屏幕位置转换到场景中的三维位置，作为 target 的目的地
            Vector3 targetPos = Camera.main.ScreenToWorldPoint(mousePos);
            持续位置 = targetPos.x;
            // The held ball follows the pointer x at the drop height, moving at most 100 units per
            // second.
            出现球.transform.position = Vector3.MoveTowards(出现球.transform.position, new Vector3(持续位置, 7.67f), 100 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Drops 4–11 starting balls, because the upper bound of Range is exclusive. Each kind comes
    /// from Range(0, 6), and each ball gets a random x between −4 and 4 and a height between 7.5
    /// and 12.
    /// </summary>
    public void 开局生成()
    {
        int 数量 = UnityEngine.Random.Range(4, 12);
        for (int i = 0; i < 数量; i++)
        {
            int 随机 = UnityEngine.Random.Range(0, 6);
            GameObject 开局球 = null;
            if (随机 < 10)
            {
                开局球 = Instantiate(球[随机]);
            }
            else
            {
                开局球 = Instantiate(道具[随机 - 10]);
            }
            开局球.transform.position = new Vector3(UnityEngine.Random.Range(-4.0f, 4.0f), UnityEngine.Random.Range(7.5f, 12f));
            开局球.transform.localScale = new Vector3(0, 0);
            开局球.transform.parent = 主体.transform;
            开局球.GetComponent<Ball>().等待 = false;
        }
    }

    /// <summary>
    /// Same guard as 操作. Releasing restores full physics and a solid collider, except for type 12.
    /// The effect is placed at the last pointer x, 持续位置.
    /// </summary>
    public void 发射()
    {
        if ((!冷却时间 && !已出现球))
        {
            return;
        }
        出现球.GetComponent<Ball>().等待 = false;
        已出现球 = false;
        出现球.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.None;
        if (出现球.GetComponent<Ball>().类型 != 12)
        {
            出现球.GetComponent<CircleCollider2D>().isTrigger = false;
        }
        GameObject 出现特 = Instantiate(出现特效);
        出现特.transform.position = new Vector3(持续位置, 7.67f);
        出现特.transform.Find("GameObject").transform.localScale = new Vector3(特效大小, 特效大小);
        SoundManager.Instance.PlayEffect(SoundName.发射, 1);
    }
    /// <summary>
    /// Counts ball spawns since the last red packet appeared; 出现红包 uses it to force a packet at 75.
    /// </summary>
    public int 当局;
    void 出现红包()
    {
        // Runs on every ball spawn. After more than 10 spawns there is a 5% roll for a packet.
        // Otherwise the counter grows, and 75 spawns force one, subject to the 12-packet cap in
        // 红包数量查询.
        if (UnityEngine.Random.Range(0, 10000) < 500 && 当局 > 10)
        {
            if (红包数量查询())
            {
                当局 = 0;
                创建红包();
            }
        }
        else
        {
            当局++;
            if (当局 >= 75)
            {
                当局 = 0;
                if (红包数量查询())
                {
                    创建红包();
                }
            }
        }
    }

    bool 红包数量查询()
    {
        int 数量 = 0;
        for (int j = 0; j < 主体.transform.childCount; j++)
        {
            if (主体.transform.GetChild(j).gameObject.tag == "红包" && 主体.transform.GetChild(j).gameObject.GetComponent<Ball>().类型 == 100)
            {
                数量++;
            }
        }
        // Allows a new red packet only while fewer than 12 children tagged 红包 with 类型 100 exist.
        if (数量 >= 12)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void 创建红包()
    {
        GameObject 红包 = Instantiate(红包实体);
        红包.transform.parent = 主体.transform;
        // The integer overload of Random.Range yields an x of −4 to 3, while the size is a float
        // from 0.25 to 0.6.
        红包.transform.position = new Vector3(UnityEngine.Random.Range(-4, 4), 12.5f);
        红包.GetComponent<Ball>().大小 = UnityEngine.Random.Range(0.25f, 0.6f);

        红包.transform.localScale = new Vector3(红包.GetComponent<Ball>().大小, 红包.GetComponent<Ball>().大小);
    }


    /// <summary>
    /// Weighted pick over 0–99: 45% for 0, 25% for 1, 15% for 2, 10% for 3 and 5% for 4.
    /// </summary>
    public int 获取随机球()
    {
        int 概率 = UnityEngine.Random.Range(0, 100);
        if (概率 < 45)
        {
            return 0;
        }
        else if (概率 < 70)
        {
            return 1;
        }
        else if (概率 < 85)
        {
            return 2;
        }
        else if (概率 < 95)
        {
            return 3;
        }
        else if (概率 < 100)
        {
            return 4;
        }
        else
        {
            return 0;
        }
    }



    /// <summary>
    /// Only allowed during play. Affordability is tested against 金币/5 and price*5 is deducted. The
    /// purchase replaces the upcoming type (10) and its icon, but leaves the ball already held
    /// unchanged.
    /// </summary>
    public void 购买黑洞球()
    {
        if (游戏状态 >= 1)
        {
            return;
        }
        if (获取黑洞球消耗() <= 金币 / 5)
        {
            金币 -= (获取黑洞球消耗() * 5);
            球数量.GetComponent<Image>().sprite = 道具图[0];
            当前随机类型 = 10;
            道具使用次数.x++;
            同步金币();
        }
        else
        {
            打开提示("已有金币不足！");
        }
        SoundManager.Instance.PlayEffect(SoundName.点击, 1);
    }

    /// <summary>
    /// Same flow as 购买黑洞球, using the y price and count and upcoming type 11.
    /// </summary>
    public void 购买闪电球()
    {
        if (游戏状态 >= 1)
        {
            return;
        }
        if (获取闪电球消耗() <= 金币 / 5)
        {
            金币 -= (获取闪电球消耗() * 5);
            球数量.GetComponent<Image>().sprite = 道具图[1];
            当前随机类型 = 11;
            道具使用次数.y++;
            同步金币();
        }
        else
        {
            打开提示("已有金币不足！");
        }
        SoundManager.Instance.PlayEffect(SoundName.点击, 1);
    }
    /// <summary>
    /// Same flow as 购买黑洞球, using the z price and count and upcoming type 12, which stays solid
    /// while waiting.
    /// </summary>
    public void 购买吞噬球()
    {
        if (游戏状态 >= 1)
        {
            return;
        }
        if (获取吞噬球消耗() <= 金币 / 5)
        {
            金币 -= (获取吞噬球消耗() * 5);
            道具使用次数.z++;
            球数量.GetComponent<Image>().sprite = 道具图[2];
            当前随机类型 = 12;
            同步金币();
        }
        else
        {
            打开提示("已有金币不足！");
        }
        SoundManager.Instance.PlayEffect(SoundName.点击, 1);
    }

    /// <summary>
    /// The first purchase costs 道具消耗.z. After that the price is 道具增长*(0.02 + n/200); for example,
    /// with a base of 1,000,000 and n=3 it is 35,000. A result of 0 falls back to 金币/5 with the
    /// same factor.
    /// </summary>
    public long 获取吞噬球消耗()
    {
        long needValue = 0;
        if (道具消耗.z == 0)
        {
            needValue = (long)((金币 / 5) * 0.1f);
        }
        if (道具使用次数.z == 0)
        {
            needValue = (long)道具消耗.z;
        }
        else
        {
            needValue = (long)(道具增长 * ((0.02f) + (道具使用次数.z / 200.0f)));
        }
        if (needValue == 0)
        {
            needValue = (long)((金币 / 5) * ((0.02f) + (道具使用次数.z / 200.0f)));
        }
        return needValue;
    }

    public long 获取闪电球消耗()
    {
        long needValue = 0;
        if (道具消耗.y == 0)
        {
            needValue = (long)((金币 / 5) * 0.1f);
        }
        if (道具使用次数.y == 0)
        {
            needValue = (long)道具消耗.y;
        }
        else
        {
            needValue = (long)(道具增长 * ((0.02f) + (道具使用次数.y / 200.0f)));
        }
        if (needValue == 0)
        {
            needValue = (long)((金币 / 5) * ((0.02f) + (道具使用次数.y / 200.0f)));
        }
        return needValue;
    }

    public long 获取黑洞球消耗()
    {
        long needValue = 0;
        if (道具消耗.x == 0)
        {
            needValue = (long)((金币 / 5) * 0.1f);
        }
        if (道具使用次数.x == 0)
        {
            needValue = (long)道具消耗.x;
        }
        else
        {
            needValue = (long)(道具增长 * ((0.02f) + (道具使用次数.x / 200.0f)));
        }
        if (needValue == 0)
        {
            needValue = (long)((金币 / 5) * ((0.02f) + (道具使用次数.x / 200.0f)));
        }
        return needValue;
    }

    void 初始化球()
    {
        // Copies the sprite and colour from the chosen prefab's "New Sprite" child so the icon
        // previews the next ball.
        球数量.transform.localScale = new Vector3(0, 0);
        当前随机类型 = 获取随机球();
        球数量.GetComponent<Image>().sprite = 球[当前随机类型].transform.Find("New Sprite").GetComponent<SpriteRenderer>().sprite;
        球数量.GetComponent<Image>().color = 球[当前随机类型].transform.Find("New Sprite").GetComponent<SpriteRenderer>().color;
    }


    public void 打开爆炸描述()
    {
        广告描述.GetComponent<CanvasGroup>().alpha = 0;
        爆炸描述.GetComponent<CanvasGroup>().alpha = 1;
    }

    public void 打开广告描述()
    {
        广告描述.GetComponent<CanvasGroup>().alpha = 1;
        爆炸描述.GetComponent<CanvasGroup>().alpha = 0;
        if (已持续时间 >= 7)
        {
            // Updates the text on the ad description panel; this method also sets 今日登录 to 1.
            广告描述.transform.Find("描述").GetComponent<Text>().text = "已开启关闭按钮权限, 可自由开启/关闭广告!";
        }
        广告描述.transform.Find("登录").GetComponent<Text>().text = "已完成";
        今日登录 = 1;
        广告描述.transform.Find("广告次数").GetComponent<Text>().text = 今日广告次数.ToString() + "次";
        广告描述.transform.Find("时间").GetComponent<Text>().text = 已持续时间.ToString() + "日";
    }

    public void 计算广告开关按钮()
    {
        // Adds one streak day at most once per day, once 7 ads have been watched that day; 今日记录 is
        // the once-per-day guard.
        if (今日登录 > 0 && 今日广告次数 >= 7 && 今日记录 <= 0)
        {
            已持续时间++;
            今日记录++;
            保存金币();
        }
    }

    public void 广告开关开启关闭()
    {
        计算广告开关按钮();
        打开广告描述();
        // Toggling needs a 7-day streak. Switching back on draws from 45 to 4876313, which can
        // never equal the off value.
        if (已持续时间 >= 7)
        {
            if (广告开关 != 4876315)
            {
                广告开关 = 4876315;
                任务栏.transform.Find("广告按钮").transform.Find("1").GetComponent<Text>().text = "广告关";
                打开提示("已关闭随机/强制播放的广告");
            }
            else
            {
                广告开关 = UnityEngine.Random.Range(45, 4876314);
                任务栏.transform.Find("广告按钮").transform.Find("1").GetComponent<Text>().text = "广告开";
                打开提示("已开启随机/强制播放的广告");
            }
            保存金币();
        }
        else
        {
            打开提示("未达到7日登录条件！    还需" + (7 - 已持续时间).ToString() + "日");
        }
    }

    public void 同步广告按钮()
    {
        if (广告开关 != 4876315)
        {
            任务栏.transform.Find("广告按钮").transform.Find("1").GetComponent<Text>().text = "广告开";
        }
        else
        {
            任务栏.transform.Find("广告按钮").transform.Find("1").GetComponent<Text>().text = "广告关";
        }
    }

    public void 默认广告描述()
    {
        计算广告开关按钮();
        打开广告描述();
    }

    public void 打开红包界面(long 金币总数)//万元
    {
        // The argument is in units of 万, so 50 becomes 500000.
        金币总数 *= 10000;
        红包界面.GetComponent<Animator>().Play("红包出", 0, 0);
        红包金币总数 = 金币总数;
        if (金币总数 >= 100000000)
        {
            红包金币.text = (金币总数 / 100000000).ToString() + " 亿元";
        }
        else if (金币总数 >= 10000)
        {
            红包金币.text = (金币总数 / 10000).ToString() + " 万元";
        }
        else
        {
            红包金币.text = 金币总数.ToString() + " 元";
        }

        红包广告次数.text = 红包广告.ToString();

        // Converts the packet to the second label in tiers; for example, 500000000 falls under
        // 1000000000 and shows 0.05. Amounts of 100000000000 and above leave the text unchanged.
        if (金币总数 < 100000000)
        {
            红包rmb.text = (金币总数 / 100000000f * 0.01f).ToString() + " 元";
        }
        else if (金币总数 < 1000000000)
        {
            红包rmb.text = (金币总数 / 1000000000f * 0.1f).ToString() + " 元";
        }
        else if (金币总数 < 10000000000)
        {
            红包rmb.text = (金币总数 / 10000000000f * 2f).ToString() + " 元";
        }
        else if (金币总数 < 100000000000)
        {
            红包rmb.text = (金币总数 / 100000000000f * 30f).ToString() + " 元";
        }
    }

    public void 确认获得红包()
    {
        // Packet claims stop once 每日广告限制 reaches 30, a counter reset by 天数更改; otherwise ad type 2
        // is shown.
        if (每日广告限制 >= 30)
        {
            打开提示("今日红包次数已用完, 明天再试吧！");
            return;
        }
        GameObject.Find("广告").GetComponent<Example>().ShowAd(2, false);
    }

    /// <summary>
    /// Credits the stored packet total at the internal ×5 scale, with no network check.
    /// </summary>
    public void 红包获得()
    {
        语音播报(红包金币总数);
        GameObject game = Instantiate(结算金币);
        game.transform.parent = mui.transform.Find("Canvas").transform;
        game.transform.localScale = new Vector3(1f, 1f);
        game.transform.localPosition = new Vector3(173f, 298f);
        金币 += (红包金币总数 * 5);
        保存金币();
        同步金币();
        开始播放语音();
        红包界面.GetComponent<Animator>().Play("红包退", 0, 0);
        SoundManager.Instance.PlayEffect(SoundName.到账, 1);
    }

    public void 红包退出()
    {
        保存金币();
        红包界面.GetComponent<Animator>().Play("红包退", 0, 0);
    }

    public void 确认激活码()
    {
        string 激活 = 激活码.text;

        // A code must be exactly 32 characters long and must not match a saved code. The reward id
        // is the digit at index 17 times ten plus the digit at index 8. An id of 0 skips the time
        // checks and then fails in 奖励发放.
        if (激活.Length == 32)
        {
            获取保存的激活码();
            for (int i = 0; i < 保存的激活码.Count; i++)
            {
                if (激活 == 保存的激活码[i])
                {
                    打开提示("激活码重复！");
                    return;
                }
            }

            int 序列 = int.Parse(激活[17].ToString()) * 10 + int.Parse(激活[8].ToString());
            if (序列 != 0)
            {
                // Each time check compares one digit of the current month, day or hour with a
                // fixed position in the code. The digit at index 4 decides which mismatches are
                // tolerated: higher values tolerate more checks.
                if ((DateTime.Now.Month % 10).ToString() != 激活[29].ToString())
                {
                    if (int.Parse(激活[4].ToString()) <= 4)
                    {
                        打开提示("激活码错误！");
                        return;
                    }
                }
                if ((DateTime.Now.Month / 10).ToString() != 激活[10].ToString())
                {
                    if (int.Parse(激活[4].ToString()) <= 4)
                    {
                        打开提示("激活码错误！");
                        return;
                    }
                }
                if ((DateTime.Now.Day % 10).ToString() != 激活[14].ToString())
                {
                    if (int.Parse(激活[4].ToString()) <= 3)
                    {
                        打开提示("激活码错误！");
                        return;
                    }
                }
                if ((DateTime.Now.Day / 10).ToString() != 激活[26].ToString())
                {
                    if (int.Parse(激活[4].ToString()) <= 3)
                    {
                        打开提示("激活码错误！");
                        return;
                    }
                }
                if ((DateTime.Now.Hour / 10).ToString() != 激活[5].ToString())
                {
                    if (int.Parse(激活[4].ToString()) <= 2)
                    {
                        打开提示("激活码错误！");
                        return;
                    }
                }
                if ((DateTime.Now.Hour % 10).ToString() != 激活[19].ToString())
                {
                    if (int.Parse(激活[4].ToString()) <= 2)
                    {
                        打开提示("激活码错误！");
                        return;
                    }
                }
                int t = int.Parse(激活[23].ToString()) * 10 + int.Parse(激活[31].ToString());
                if (DateTime.Now.Minute < (t - 10 < 0 ? 0 : t - 10))
                {
                    if (DateTime.Now.Minute > (t + 10 > 60 ? 60 : t + 10))
                    {
                        if (int.Parse(激活[4].ToString()) <= 1)
                        {
                            打开提示("激活码错误！");
                            return;
                        }
                    }
                }
            }
            // The code is saved only when a reward was granted; 激活码次数 is raised first, so the new
            // code is stored under the next key.
            if (奖励发放(序列))
            {
                激活码次数++;
                保存激活码(激活);
            }
            保存金币();
        }
        else
        {
            打开提示("激活码错误！");
        }
    }

    public void 打开提示(string s)
    {
        提示.GetComponent<Animator>().Play("提示", 0, 0);
        提示信息.text = s;
    }

    public bool 奖励发放(int 奖励)
    {
        // Ids 73 and 32 turn ads off and grant the 7-day streak. The other known ids credit coins
        // through 增加金币, and unknown ids report an error and return false.
        if (奖励 == 73)
        {
            已持续时间 = 7;
            广告开关 = 4876315;
            打开提示("已去除插屏广告！");
            return true;
        }

        if (奖励 == 32)
        {
            已持续时间 = 7;
            广告开关 = 4876315;
            打开提示("已去除插屏广告！");
            return true;
        }

        if (奖励 == 42)
        {
            增加金币(1000000);
            打开提示("已获得100万金币！");
            return true;
        }

        if (奖励 == 94)
        {
            增加金币(10000000);
            打开提示("已获得1000万金币！");
            return true;
        }

        if (奖励 == 12)
        {
            增加金币(100000000);
            打开提示("已获得1亿金币！");
            return true;
        }

        if (奖励 == 56)
        {
            增加金币(1000000000);
            打开提示("已获得10亿万金币！");
            return true;
        }

        if (奖励 == 28)
        {
            增加金币(10000000000);
            打开提示("已获得100亿万金币！");
            return true;
        }

        if (奖励 == 21)
        {
            增加金币(100000000000);
            打开提示("已获得1000亿万金币！");
            return true;
        }
        打开提示("激活码错误！");
        return false;
    }

    public void 获取保存的激活码()
    {
        // Loads codes stored as jh1 to jhN with 1-based keys; this appends to 保存的激活码.
        激活码次数 = PlayerPrefs.GetInt("jhc");
        for (int i = 1; i <= 激活码次数; i++)
        {
            保存的激活码.Add(PlayerPrefs.GetString("jh" + i.ToString()));
        }
    }

    public void 保存激活码(string 激活)
    {
        // Called after the count has been raised, so the code lands at the key that 获取保存的激活码 will
        // read.
        PlayerPrefs.SetString("jh" + 激活码次数, 激活);
        PlayerPrefs.SetInt("jhc", 激活码次数);
    }

    /// <summary>
    /// Toggles 爆炸模式 between 0 and 1, updates the label, and saves at once.
    /// </summary>
    public void 爆炸()
    {
        if (爆炸模式 == 0)
        {
            爆炸模式 = 1;
            爆炸t.text = "爆炸开";
            打开提示("爆炸模式开启！");
        }
        else
        {
            爆炸模式 = 0;
            爆炸t.text = "爆炸关";
            打开提示("爆炸模式关闭！");
        }
        打开爆炸描述();
        保存金币();
    }

    public void 同步爆炸()
    {
        if (爆炸模式 == 1)
        {
            爆炸t.text = "爆炸开";
        }
        else
        {
            爆炸t.text = "爆炸关";
        }
    }

    public void 出骰子()
    {
        骰子.GetComponent<Animator>().Play("出骰子", 0, 0);
        骰子.GetComponent<touzi>().随机();
    }

    public void 退骰子()
    {
        骰子.GetComponent<Animator>().Play("退骰子", 0, 0);
    }

    public void 退骰子2()
    {
        等级骰子.GetComponent<Animator>().Play("退骰子", 0, 0);
    }

    public string 随机问候()
    {
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                return "今天你赚了一个亿了吗？";
            case 1:
                return "今天你的小目标完成了吗！";
            case 2:
                return "每天都要赚够一个亿！";
            case 3:
                return "天天赚一亿, 赛过活神仙！";
            case 4:
                return "今天的活动完成了吗？";

            default:
                return "今天你赚了一个亿了吗";
        }
    }

    #region 网络检测函数（检测返回结果为bool类型）  
    /// <summary>  
    /// 检测是否有网络  
    /// true为有网   false为无网  
    /// </summary>  
    /// <returns></returns>  
    public bool 网络监测()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                {
                    return false;
                }

            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    return true;
                }

            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    return true;
                }
        }
        return false;
    }
    #endregion

    public void 关闭网络提示()
    {
        打开网络.GetComponent<Animator>().Play("关闭网络", 0, 0);
    }

    public void 打开提现界面()
    {
        打开提现.GetComponent<Animator>().Play("打开提现", 0, 0);
    }

    public void 关闭提现界面()
    {
        打开提现.GetComponent<Animator>().Play("关闭提现", 0, 0);
    }

    public void 兑换红包(int 类型 = 0)
    {
        // No exchange is possible while a generated code is still being shown.
        if (兑换码打开)
        {
            return;
        }
        if (类型 == 1)
        {
            // Each tier needs 金币/5 strictly above its threshold and deducts five times that
            // threshold; for example, tier 1 needs more than 100000000 and removes 500000000.
            // Tiers 1–4 pass types 7, 3, 5 and 1.
            if (金币 / 5 > 100000000)
            {
                金币 -= 500000000;
                生成兑换码(7);
                打开提示("兑换成功");
            }
            else
            {
                打开提示("金币不足！！！！");
            }
        }
        if (类型 == 2)
        {
            if (金币 / 5 > 1000000000)
            {
                金币 -= 5000000000;
                生成兑换码(3);
                打开提示("兑换成功");
            }
            else
            {
                打开提示("金币不足！！！！");
            }
        }
        if (类型 == 3)
        {
            if (金币 / 5 > 10000000000)
            {
                金币 -= 50000000000;
                生成兑换码(5);
                打开提示("兑换成功");
            }
            else
            {
                打开提示("金币不足！！！！");
            }
        }
        if (类型 == 4)
        {
            if (金币 / 5 > 100000000000)
            {
                金币 -= 500000000000;
                生成兑换码(1);
                打开提示("兑换成功");
            }
            else
            {
                打开提示("金币不足！！！！");
            }
        }
        保存金币();
        同步金币();
    }

    public void 生成兑换码(int type)
    {
        // Builds the code from "jf", random digits 0–8 (Range(0, 9) excludes 9) and random
        // letters. It also embeds 游玩次数, 广告次数.x and .y, 广告数据 and the type, so its length varies
        // with those values.
        string s = "";

        s += "jf";
        for (int i = 0; i < 5; i++)
        {
            s += UnityEngine.Random.Range(0, 9).ToString();
        }
        s += 游玩次数.ToString();
        for (int i = 0; i < 4; i++)
        {
            s += 获取随机字符();
        }

        for (int i = 0; i < 3; i++)
        {
            s += UnityEngine.Random.Range(0, 9).ToString();
        }
        s += 广告次数.x.ToString();
        for (int i = 0; i < 1; i++)
        {
            s += 获取随机字符();
        }
        for (int i = 0; i < 3; i++)
        {
            s += UnityEngine.Random.Range(0, 9).ToString();
        }
        s += 广告次数.y.ToString();
        for (int i = 0; i < 2; i++)
        {
            s += 获取随机字符();
        }
        for (int i = 0; i < 6; i++)
        {
            s += UnityEngine.Random.Range(0, 9).ToString();
        }
        s += 广告数据;
        for (int i = 0; i < 8; i++)
        {
            s += 获取随机字符();
        }
        for (int i = 0; i < 4; i++)
        {
            s += UnityEngine.Random.Range(0, 9).ToString();
        }
        s += type;
        for (int i = 0; i < 2; i++)
        {
            s += 获取随机字符();
        }
        for (int i = 0; i < 2; i++)
        {
            s += UnityEngine.Random.Range(0, 9).ToString();
        }
        for (int i = 0; i < 7; i++)
        {
            s += 获取随机字符();
        }
        for (int i = 0; i < 2; i++)
        {
            s += UnityEngine.Random.Range(0, 9).ToString();
        }
        兑换码ty.text = s;
        兑换码界面.GetComponent<Animator>().Play("打开兑换码", 0, 0);
        // Stays true until 关闭兑换码 runs, which blocks further exchanges.
        兑换码打开 = true;
    }

    bool 兑换码打开;

    public void 关闭兑换码()
    {
        兑换码打开 = false;
        兑换码界面.GetComponent<Animator>().Play("关闭兑换码", 0, 0);
    }

    public string 获取随机字符()
    {
        // Picks one of 26 lowercase letters; index 25 reaches "z" through the default branch.
        switch (UnityEngine.Random.Range(0, 26))
        {
            case 0:
                return "a";
            case 1:
                return "b";
            case 2:
                return "c";
            case 3:
                return "d";
            case 4:
                return "e";
            case 5:
                return "f";
            case 6:
                return "g";
            case 7:
                return "h";
            case 8:
                return "i";
            case 9:
                return "j";
            case 10:
                return "k";
            case 11:
                return "m";
            case 12:
                return "l";
            case 13:
                return "n";
            case 14:
                return "o";
            case 15:
                return "p";
            case 16:
                return "q";
            case 17:
                return "r";
            case 18:
                return "s";
            case 19:
                return "t";
            case 20:
                return "u";
            case 21:
                return "v";
            case 22:
                return "w";
            case 23:
                return "x";
            case 24:
                return "y";
            default:
                return "z";
        }
    }

    public void 分享游戏()
    {
    }
}
