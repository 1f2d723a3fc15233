/*
 * Holds the session's coin total and renders it: 增加金币 adds a gain, rewrites 分数 in 亿元, 万元 or 元
 * units with the leftover in 余, and replays the 分数变动 animation. Gains of 10000 or more while
 * pl.游戏状态 is below 1 are rounded down to their leading unit and passed to the player's voice
 * announcer.
 */
using UnityEngine;
using UnityEngine.UI;


public class CoinUi : MonoBehaviour
{
    public long 金币;
    public Text 分数;
    public Text 金币t;
    public Text 小值t;
    public Text 余;
    public Text 结算金币;
    public player pl;

    // Start is called before the first frame update
    void Start()
    {
        pl = GameObject.Find("GM").GetComponent<player>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void 增加金币(int num)
    {
        金币 += num;
        // Example: 金币 123456789 shows 分数 "1 亿元" and 余 "余 2345 万元"; below 10000, 余 is not
        // rewritten.
        if (金币 >= 100000000)
        {
            余.text = "余 " + (金币 % 100000000 / 10000).ToString() + " 万元";
        }
        else if (金币 >= 10000)
        {
            余.text = "余 " + (金币 % 10000).ToString() + " 元";
        }
        // Integer division rounds the spoken amount down: a single gain of 25000 is announced as
        // 20000.
        if (num >= 100000000 && pl.游戏状态 < 1)
        {
            pl.语音播报((num / 100000000) * 100000000);
            pl.开始播放语音();
        }
        else if (num >= 10000 && pl.游戏状态 < 1)
        {
            pl.语音播报((num / 10000) * 10000);
            pl.开始播放语音();
        }
        if (金币 >= 100000000)
        {
            分数.text = (金币 / 100000000).ToString() + " 亿元";
            pl.语音播报((金币 / 10000) * 10000);

        }
        else if (金币 >= 10000)
        {
            分数.text = (金币 / 10000).ToString() + " 万元";
        }
        else
        {
            分数.text = 金币.ToString() + " 元";
        }
        分数.GetComponent<Animator>().Play("分数变动", 0, 0f);

    }

    public void 语音播报(int num)
    {
        if (num >= 100000000 && pl.游戏状态 < 1)
        {
            pl.语音播报((num / 100000000) * 100000000);
            pl.开始播放语音();
        }
        else if (num >= 10000 && pl.游戏状态 < 1)
        {
            pl.语音播报((num / 10000) * 10000);
            pl.开始播放语音();
        }
        else
        {
            pl.语音播报(num);
            pl.开始播放语音();
        }
    }
}
