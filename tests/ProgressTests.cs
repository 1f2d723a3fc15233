/*
 * Drives progression features through the scene that Play starts, with empty PlayerPrefs before
 * each test. Each test sends host commands such as wait, click, type, set, press and release, or
 * calls methods on the GM player component directly. It then checks that component's fields,
 * animator state names, on-screen texts and saved PlayerPrefs keys. Several tests write
 * PlayerPrefs and call Host.Start again to check what a fresh start reads back. Printed() is
 * called before a step to clear older output, so the next Contains sees only what that step
 * printed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>Level-up, titles, the ad switch, explosion mode, codes, exchange, screens, the guide, Unity Ads
/// and saved progress (jobs 5, 11-20).</summary>
public class ProgressTests : Play
{
    /// <summary>
    /// Reads the 提示信息 text, where the tests expect every message the game shows in response to a
    /// click.
    /// </summary>
    static string Prompt => TextOf("提示信息");

    /// <summary>
    /// Lets the start run for 1.3 seconds, sets experience to 150, then runs 0.1 seconds more so
    /// the game can act on it; the Job5 tests rely on this giving exactly one level.
    /// </summary>
    static void LevelUp()
    {
        Run("wait 1.3");
        GM.经验 = 150;
        Run("wait 0.1");
    }

    [Fact]
    public void Job5_LevelUpThenTheLevelDicePaysItsFaceAndClosesTheBox()
    {
        Run("wait 0.1");
        int level = GM.等级;
        LevelUp();
        Assert.Equal(level + 1, GM.等级);
        Assert.Equal("Lv" + (level + 1), TextOf("等级"));
        Assert.Equal("等级提升", State(GM.等级框));
        Run("click GM 等级提升退出");
        Assert.Equal("出骰子2", State(GM.等级骰子));
        // The face is forced after the roll starts, so the payout is predictable: at 1000 coins
        // per face, 5 pays 5000.
        GM.等级骰子.GetComponent<touzi>().随机值 = 5;
        Assert.True(Until(() => State(GM.等级框) == "等级提升退出", 5));
        Assert.Equal(1000 * 5, GM.金币);
        Assert.Equal("退骰子", State(GM.等级骰子));
    }

    [Fact]
    public void Job5_FaceOneShowsAnAdAndTheNextExitARewardedAdThatClosesTheBox()
    {
        LevelUp();
        Run("click GM 等级提升退出");
        // With face 1 the test expects no coins, an interstitial, and the level box left open for
        // a second exit.
        GM.等级骰子.GetComponent<touzi>().随机值 = 1;
        // Clears earlier output so the interstitial check below sees only what the 4-second wait
        // printed.
        Printed();
        Run("wait 4");
        Assert.Equal(0, GM.金币);
        Assert.Contains("ads: interstitial shown", Printed());
        Assert.True(GM.等级提升退出事件);
        Assert.Equal("等级提升", State(GM.等级框));
        Run("click GM 等级提升退出");
        Assert.Contains("ads: rewardedVideo shown, Finished", Printed());
        Assert.Equal("等级提升退出", State(GM.等级框));
    }

    [Fact]
    public void Job5_AfterFiveLevelRollsWithAdsOnOnlyFacesOneAndTwo()
    {
        Run("wait 0.1");
        // 4876315 is the value Job12 finds saved under g once the ad switch is turned on; with it
        // set, a level exit leaves the level-ad count at 0.
        GM.广告开关 = 4876315;
        Run("click GM 等级提升退出");
        Assert.Equal(0, GM.等级广告);
        GM.广告开关 = 0;
        // Five exits with the switch at 0 bring the saved dg count to 5, and from then on every
        // roll must land on 1 or 2.
        for (int i = 0; i < 5; i++)
        {
            Run("click GM 等级提升退出");
        }
        Assert.Equal(5, PlayerPrefs.GetInt("dg"));
        for (int i = 0; i < 20; i++)
        {
            Run("click GM 等级提升退出");
            Assert.InRange(GM.等级骰子.GetComponent<touzi>().随机值, 1, 2);
        }
    }

    [Fact]
    public void Job11_TitleFollowsTheWalletAndTheTaskPanelShowsReachedMarks()
    {
        Run("wait 1.3");
        // The wallet is a long; 5000*1000*1000+5000 is 5,000,005,000, past int range.
        GM.金币 = 5000L * 1000 * 1000 + 5000;
        Run("wait 0.1");
        Assert.Equal("百万富翁！", GM.称号动画.transform.Find("1").GetComponent<Text>().text);
        Assert.Equal("称号", State(GM.称号动画));
        Run("click GM 打开任务栏");
        Assert.Equal("任务出现", State(GM.任务栏));
        // Only the first two of the seven marks are expected to be on for this wallet and a fresh
        // start.
        Assert.Equal(new[] { true, true, false, false, false, false, false }, GM.勾.Select(g => g.activeSelf));
        Assert.Equal("广告开", GM.任务栏.transform.Find("广告按钮").Find("1").GetComponent<Text>().text);
        Assert.Equal("爆炸关", TextOf("爆炸模式"));
        Assert.Equal("已完成", TextOf("登录"));
        Assert.Equal("0次", TextOf("广告次数"));
        Assert.Equal("0日", TextOf("时间"));
        Run("click GM 关闭任务栏");
        Assert.Equal("任务退出", State(GM.任务栏));
    }

    [Fact]
    public void Job12_SevenAdsADayCountOnceAndSevenDaysUnlockTheAdSwitch()
    {
        Run("wait 0.1");
        // Each pass advances one day, then shows seven interstitials, the number a day needs
        // before it counts.
        for (int day = 1; day <= 7; day++)
        {
            GM.天数更改();
            for (int i = 0; i < 7; i++)
            {
                Run("click 广告 Show插屏广告");
            }
            // On day 1 two switch clicks are both refused: only one day has counted, so the prompt
            // says 6 remain.
            if (day == 1)
            {
                Run("click GM 广告开关开启关闭", "click GM 广告开关开启关闭");
                Assert.Equal(1, GM.已持续时间);
                Assert.Equal("未达到7日登录条件！    还需6日", Prompt);
            }
            else
            {
                Run("click GM 广告开关开启关闭");
            }
        }
        // After the seventh day the click succeeds and saves the switch value; one more click
        // changes g again and turns the label back to 广告开.
        Assert.Equal(7, GM.已持续时间);
        Assert.Equal(4876315, PlayerPrefs.GetInt("g"));
        Assert.Equal("已关闭随机/强制播放的广告", Prompt);
        Run("click GM 广告开关开启关闭");
        Assert.NotEqual(4876315, PlayerPrefs.GetInt("g"));
        Assert.Equal("广告开", GM.任务栏.transform.Find("广告按钮").Find("1").GetComponent<Text>().text);
    }

    [Fact]
    public void Job13_ExplosionModeTogglesAndIsSaved()
    {
        Run("wait 0.1", "click GM 爆炸");
        Assert.Equal("爆炸开", TextOf("爆炸模式"));
        Assert.Equal("爆炸模式开启！", Prompt);
        Assert.Equal(1, PlayerPrefs.GetInt("boom"));
        Assert.Equal(1, GM.爆炸描述.GetComponent<CanvasGroup>().alpha);
        Run("click GM 爆炸");
        Assert.Equal("爆炸关", TextOf("爆炸模式"));
        Assert.Equal(0, PlayerPrefs.GetInt("boom"));
    }

    [Fact]
    public void Job13_WithExplosionModeOnAMergePushesNearbyBallsOnly()
    {
        ClearBox();
        GM.爆炸模式 = 1;
        // Two tier-0 balls merge into a tier-1 ball. The near tier-2 ball is about 1.6 units from
        // the merge point and the far one about 6.5, so only the near one should be pushed.
        Place(0, -2, -5.25f);
        var near = Place(2, -0.4f, -4.9f);
        var far = Place(2, 4.5f, -4.9f);
        // Lets the placed balls settle before the second tier-0 ball drops onto the first from y =
        // 2.
        Run("wait 0.5");
        Place(0, -2, 2);
        Assert.True(Until(() => Balls.Any(b => b.类型 == 1), 2));
        Run("wait 0.05");
        Assert.True(near.GetComponent<Rigidbody2D>().velocity.magnitude > 1);
        Assert.True(far.GetComponent<Rigidbody2D>().velocity.magnitude < 0.1f);
    }

    [Fact]
    public void Job14_ActivationCodeRefusesWrongLengthRepeatedAndOutOfTimeCodes()
    {
        Run("wait 0.1", "type 激活码 jf123", "click GM 确认激活码");
        Assert.Equal("激活码错误！", Prompt);
        // The 32-character code is jf plus 30 digits. Per Job15, positions 17 and 8 give reward 42
        // and position 29 is the second month digit. Using (month + 1) % 10 puts it out of date:
        // in March that digit is 4.
        var code = ("jf" + new string('0', 30)).ToCharArray();
        code[8] = '2';
        code[17] = '4';
        code[29] = (char)('0' + (DateTime.Now.Month + 1) % 10);
        Run("type 激活码 " + new string(code), "click GM 确认激活码");
        Assert.Equal("激活码错误！", Prompt);
        Assert.Equal(0, GM.金币);
        Assert.Equal(0, PlayerPrefs.GetInt("jhc"));
        // Recording the same code as the one used code makes the check answer 重复 even though the
        // code is out of date, so the repeat check comes first.
        PlayerPrefs.SetInt("jhc", 1);
        PlayerPrefs.SetString("jh1", new string(code));
        Run("type 激活码 " + new string(code), "click GM 确认激活码");
        Assert.Equal("激活码重复！", Prompt);
    }

    [Fact]
    public void Job15_CodeMakerWritesTypeRewardAndTimeWhereTheCheckReadsThem()
    {
        var before = DateTime.Now;
        // Type 3 goes to position 4, reward 42 is split over positions 17 and 8, and MMddHH is
        // spread over six positions. The minute digits may match either clock read, since a minute
        // can pass between them.
        Run("wait 0.1", "set keystore 天日月类型 3", "set keystore 奖励 42", "click keystore 生成密码");
        var after = DateTime.Now;
        var k = GameObject.Find("keystore").GetComponent<keystore>().密码;
        Assert.Equal(32, k.Length);
        Assert.StartsWith("jf", k);
        Assert.All(k.Substring(2), c => Assert.True(char.IsDigit(c)));
        Assert.Equal('3', k[4]);
        Assert.Equal("42", $"{k[17]}{k[8]}");
        Assert.Equal(after.ToString("MMddHH"), $"{k[10]}{k[29]}{k[26]}{k[14]}{k[5]}{k[19]}");
        Assert.Contains($"{k[23]}{k[31]}", new[] { before.ToString("mm"), after.ToString("mm") });
    }

    [Fact]
    public void Job16_ExchangeTakesFiveTimesTheThresholdAndShowsACode()
    {
        Run("wait 0.1");
        // Exchange 1 needs more than 5 × 100,000,000, takes exactly that, and leaves 5.
        GM.金币 = 5 * 100000000L + 5;
        Run("click GM 兑换红包 1");
        Assert.Equal(5, GM.金币);
        Assert.Equal("兑换成功", Prompt);
        Assert.Equal("打开兑换码", State(GM.兑换码界面));
        Assert.StartsWith("jf", TextOf("兑换码"));
        // The test expects a second exchange made while the code screen is still open to leave the
        // wallet unchanged.
        GM.金币 = 5 * 100000000000L + 5;
        Run("click GM 兑换红包 4");
        Assert.Equal(5 * 100000000000L + 5, GM.金币);
        Run("click GM 关闭兑换码");
        Assert.Equal("关闭兑换码", State(GM.兑换码界面));
    }

    [Fact]
    public void Job16_EachThresholdNeedsMoreThanItsAmount()
    {
        Run("wait 0.1");
        // For each threshold, exactly five times the threshold is refused and five times plus 5 is
        // accepted, leaving 5. The code screen is closed between tries.
        var thresholds = new[] { 100000000L, 1000000000L, 10000000000L, 100000000000L };
        for (int i = 0; i < 4; i++)
        {
            GM.金币 = thresholds[i] * 5;
            Run("click GM 兑换红包 " + (i + 1));
            Assert.Equal("金币不足！！！！", Prompt);
            Assert.Equal(thresholds[i] * 5, GM.金币);
            GM.金币 = thresholds[i] * 5 + 5;
            Run("click GM 兑换红包 " + (i + 1), "click GM 关闭兑换码");
            Assert.Equal(5, GM.金币);
        }
    }

    [Fact]
    public void Job17_ScreensPlayTheirAnimations()
    {
        Run("wait 0.1", "click GM 打开提现界面");
        Assert.Equal("打开提现", State(GM.打开提现));
        Run("click GM 关闭提现界面", "click GM 关闭网络提示");
        Assert.Equal("关闭提现", State(GM.打开提现));
        Assert.Equal("关闭网络", State(GM.打开网络));
    }

    [Fact]
    public void Job18_AClickPlaysTheGuideExitWhoseEndRemovesIt()
    {
        // A click anywhere starts the guide's exit animation. A second later the guide object is
        // destroyed, and Unity's == then treats it as null.
        Run("wait 0.1", "press 500 500", "wait 0.1", "release");
        Assert.Equal("新手引导退", State(GM.新手));
        Run("wait 1");
        Assert.True(GM.新手 == null);
    }

    [Fact]
    public void Job18_TheGuideIsRemovedAtStartOncePlaysPassThree()
    {
        // A saved play count of 3 keeps the guide at start and 4 removes it; Host.Start makes the
        // game read the count again.
        PlayerPrefs.SetInt("pl", 3);
        Host.Start();
        Run("wait 0.1");
        Assert.True(GM.新手 != null);
        PlayerPrefs.SetInt("pl", 4);
        Host.Start();
        Run("wait 0.1");
        Assert.True(GM.新手 == null);
    }

    [Fact]
    public void Job19_UnityAdsInitialisesShowsAndOnlyAFinishedRewardedVideoPaysTheTriple()
    {
        Run("wait 0.1");
        Assert.Contains("ads: initialised stand-in (test mode)", Printed());
        Run("click unityads 显示插屏");
        Assert.Contains("ads: interstitial shown", Printed());
        // Only the next rewarded video is skipped. It leaves game state at 0, and the following
        // show, which finishes, moves the state to 4.
        Advertisement.NextResult = ShowResult.Skipped;
        Run("click unityads 显示奖励");
        Assert.Contains("ads: rewardedVideo shown, Skipped", Printed());
        Assert.Equal(0, GM.游戏状态);
        Run("click unityads 显示奖励");
        Assert.Equal(4, GM.游戏状态);
    }

    [Fact]
    public void Job20_ProgressIsSavedAndReadBackAtTheNextStartWalletPastIntRange()
    {
        Run("wait 0.1");
        var pl = GM;
        // 123456789012 is saved as two ints: the part above 10^8 (1234) under gdr and the
        // remainder (56789012) under gdl.
        pl.金币 = 123456789012L;
        pl.最高金币 = 987654321L;
        pl.等级 = 7;
        pl.经验 = 42;
        pl.爆炸模式 = 1;
        pl.广告开关 = 4876315;
        pl.游玩次数 = 2;
        pl.等级广告 = 4;
        pl.今日广告次数 = 6;
        pl.已持续时间 = 2;
        pl.每日广告限制 = 8;
        pl.广告次数 = new Vector2(9, 10);
        pl.保存金币();
        Assert.Equal(1234, PlayerPrefs.GetInt("gdr"));
        Assert.Equal(56789012, PlayerPrefs.GetInt("gdl"));
        Host.Start();
        Run("wait 0.1");
        pl = GM;
        Assert.Equal((123456789012L, 987654321L, 7, 42, 1, 4876315, 2, 4, 6, 2, 8), (pl.金币, pl.最高金币, pl.等级, pl.经验, pl.爆炸模式, pl.广告开关, pl.游玩次数, pl.等级广告, pl.今日广告次数, pl.已持续时间, pl.每日广告限制));
        Assert.Equal((9f, 10f), (pl.广告次数.x, pl.广告次数.y));
        Assert.Equal("2469 万", TextOf("金币"));
        // 987654321 shows as 9 亿, so the count of 亿 is truncated, not rounded.
        Assert.Equal("最高 9 亿元", TextOf("最高分"));
    }

    [Fact]
    public void DailyReset_AnOlderSavedDateClearsTheDayCounters()
    {
        // A saved year one earlier makes the start treat the saved date as past: it zeroes the day
        // counters and saves today's day under sjr. The second start, on the same day, keeps the
        // ad count of 7.
        PlayerPrefs.SetInt("sjn", DateTime.Now.Year - 1);
        PlayerPrefs.SetInt("jgc", 7);
        PlayerPrefs.SetInt("mrg", 30);
        PlayerPrefs.SetInt("jj", 1);
        Host.Start();
        Run("wait 0.1");
        Assert.Equal((0, 0, 0), (GM.今日广告次数, GM.每日广告限制, GM.今日记录));
        Assert.Equal(DateTime.Now.Day, PlayerPrefs.GetInt("sjr"));
        PlayerPrefs.SetInt("jgc", 7);
        Host.Start();
        Run("wait 0.1");
        Assert.Equal(7, GM.今日广告次数);
    }
}
