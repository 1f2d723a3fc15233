/*
 * Plays whole rounds through the shared Play harness and checks the resulting game state, printed
 * output and on-screen text. Most tests start from an emptied box, place balls of chosen tiers at
 * chosen points, then advance time with Run or wait on a condition with Until before asserting.
 * Printed() is often called and its result thrown away, so that a later read holds only the sounds
 * and events that came after it. GM is the current game manager; Job9 shows it being replaced by a
 * new instance once a new game starts.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The round: start, aim and drop, merge, the top tier, special balls, red packets, game over,
/// collect and the spoken amounts (jobs 1-4, 6-10).</summary>
public class RoundTests : Play
{
    /// <summary>
    /// Expected resting height of a ball on the box floor: the floor is at -5.75 and a ball rests
    /// half its size above it, so a ball with 大小 1 rests at -5.25.
    /// </summary>
    static float Floor(Ball b) => -5.75f + 0.5f * b.大小;

    /// <summary>
    /// Keeps only the printed voice-clip sounds, in order; Substring(7) strips the seven characters
    /// of "sound: " and leaves names such as "语音万".
    /// </summary>
    static string[] Spoken(string printed) => printed.Split('\n').Where(l => l.StartsWith("sound: 语音")).Select(l => l.Substring(7).Trim()).ToArray();

    // A ball held on the line ends the round; the tier-5 ball pays 1 万 when it explodes.
    static void EndRound()
    {
        ClearBox();
        // A tier-5 ball near the floor supplies the round's winnings.
        Place(5, 3, -4.4f);
        // Freezing the tier-0 ball at y 5 holds it on the line, so it cannot fall clear.
        Place(0, -3, 5).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        // Up to 8 seconds are allowed for the game to reach state 3, the settlement state that the
        // Job9 tests start from.
        Assert.True(Until(() => GM.游戏状态 == 3, 8));
    }

    [Fact]
    public void Job1_StartReadsProgressAndSettlesStartBalls()
    {
        // Saved progress is set before Start so the opening screen has values to show, for example
        // a top score of 120000 printed as "最高 12 万元".
        PlayerPrefs.SetInt("gdl", 50000000);
        PlayerPrefs.SetInt("lv", 3);
        PlayerPrefs.SetInt("goldtopl", 120000);
        Host.Start();
        Run("wait 4");
        Assert.Equal("1 万", TextOf("金币"));
        Assert.Equal("Lv3", TextOf("当前等级"));
        Assert.Equal("最高 12 万元", TextOf("最高分"));
        Assert.Equal("100%", TextOf("进度"));
        Assert.Equal("开场", State(GM.开场动画));
        Assert.Equal(9.55f, Camera.main.orthographicSize);
        var printed = Printed();
        Assert.Contains("ads: initialised stand-in", printed);
        Assert.Contains("event: \"\" value=0", printed);
        Assert.Equal(7.67f, Waiting.transform.position.y);
        Assert.True(GM.冷却时间);
        // Balls not yet dropped are excluded; each start ball must have settled between the floor
        // and y 5.
        var start = Balls.Where(b => !b.等待).ToArray();
        Assert.InRange(start.Length, 1, 11);
        Assert.All(start, b => Assert.InRange(b.transform.position.y, -5.75f, 5));
    }

    [Fact]
    public void Job2_AimDropLandAndNoDropDuringCooldown()
    {
        ClearBox();
        // A press at screen x 810 moves the waiting ball to about x 2.69 before the drop.
        Run("wait 2", "press 810 1000", "wait 0.3");
        var ball = Waiting;
        Assert.Equal(2.69, ball.transform.position.x, 1);
        Run("click GM 发射", "release", "wait 2");
        Assert.False(ball.等待);
        // The dropped ball must settle at the floor height that Floor derives from its size.
        Assert.Equal(Floor(ball), ball.transform.position.y, 1);
        Assert.NotNull(Waiting);
        Printed();
        // Three clicks within about 0.02 s yield exactly two 发射 sounds, after which no ball is
        // waiting until the next one appears within a second.
        Run("click GM 发射", "wait 0.02", "click GM 发射", "click GM 发射");
        Assert.Equal(2, Printed().Split('\n').Count(l => l == "sound: 发射"));
        Assert.Null(Waiting);
        Assert.True(Until(() => Waiting != null, 1));
    }

    [Fact]
    public void Job3_EqualBallsMergeIntoTheNextTierAndPay()
    {
        ClearBox();
        // The lower tier-3 ball is given half a second to settle before the second one lands on
        // it.
        var low = Place(3, -2, -4.7f);
        Run("wait 0.5");
        var high = Place(3, -2, 2);
        Printed();
        Assert.True(Until(() => Balls.Any(b => b.类型 == 4), 2));
        // One tier-3 merge creates a tier-4 ball, pays 100 and adds 4 to 经验.
        Assert.Equal(100, GM.mui.金币);
        Assert.Equal("100 元", TextOf("分数"));
        Assert.Equal(4, GM.经验);
        Assert.Contains("sound: boom4", Printed());
        Assert.Equal("100", GameObject.Find("爆炸金币(Clone)").GetComponent<moveToUi>().数值[0].text);
        var effect = GameObject.Find("爆炸特效3(Clone)");
        Assert.NotNull(effect);
        Run("wait 1.5");
        // After 1.5 s the merge effect and both source balls are gone, and the new ball stands at
        // the lower ball's x of -2.
        Assert.True(effect == null && low == null && high == null);
        Assert.Equal(-2, Balls.Single(b => b.类型 == 4).transform.position.x, 0);
        Assert.True(Until(() => GameObject.Find("爆炸金币(Clone)") == null, 4));
    }

    [Fact]
    public void Job3_MergesLessThanHalfASecondApartRaiseTheBoom()
    {
        ClearBox();
        // Two pairs are built, tier 0 on the left and tier 2 on the right, so their merges happen
        // a moment apart.
        Place(0, -3, -5.25f);
        Place(2, 3, -4.9f);
        Run("wait 0.5");
        Place(0, -3, -3.5f);
        Assert.True(Until(() => Balls.Any(b => b.类型 == 1), 2));
        Place(2, 3, -3.0f);
        Run("wait 0.4");
        var booms = Printed().Split('\n').Where(l => l.StartsWith("sound: boom")).ToArray();
        // With both merges inside 0.4 s, the boom sounds are expected to be exactly boom1 followed
        // by boom2.
        Assert.Equal(new[] { "sound: boom1", "sound: boom2" }, booms);
    }

    [Fact]
    public void Job4_TopTierRollsTheDiceWhichExplodesItsFaceTier()
    {
        ClearBox();
        // Two tier-9 balls merging is the trigger for the dice.
        Place(9, 0, -3.6f);
        Run("wait 0.5");
        Place(9, 0, 3);
        var dice = GM.骰子.GetComponent<touzi>();
        Assert.True(Until(() => dice.开始随机了, 2));
        float rolled = Time.time;
        // The top-tier merge pays 100000000 at once, before the dice settles.
        Assert.Equal(100000000, GM.mui.金币);
        Assert.Equal("出骰子", State(GM.骰子));
        // A ball of the rolled tier is placed so the dice result has something to explode.
        var target = Place(dice.随机值, 3, 0);
        Assert.True(Until(() => !dice.开始随机了, 3));
        // The roll must last at least 1.5 s.
        Assert.True(Time.time - rolled >= 1.5f);
        var faces = GM.骰子.transform.Find("Image");
        Assert.Equal(1, faces.Find(dice.随机值.ToString()).GetComponent<CanvasGroup>().alpha);
        // All face alphas must sum to 1, so only the rolled face is shown.
        Assert.Equal(1, Enumerable.Range(1, 9).Sum(i => faces.Find(i.ToString()).GetComponent<CanvasGroup>().alpha));
        Run("wait 1.1");
        // After 1.1 s the target is still untouched; 0.2 s later the dice leaves and the target is
        // either gone or already exploding.
        Assert.Equal(0, target.合并状态);
        Run("wait 0.2");
        Assert.Equal("退骰子", State(GM.骰子));
        Assert.True(target == null || target.合并状态 == 1);
    }

    [Fact]
    public void Job6_BlackHoleBoughtTakesTheBallItTouchesAndSpinsAway()
    {
        ClearBox();
        // 500 coins buys the black hole and leaves 0.
        GM.金币 = 500;
        Run("click GM 购买黑洞球");
        Assert.Equal(0, GM.金币);
        var ball = Place(2, 0, -4.9f);
        Assert.True(Until(() => Waiting != null, 3));
        var hole = Waiting;
        Assert.Equal(10, hole.类型);
        Run("click GM 发射");
        // On contact the hole switches to 合并状态 10 and the touched ball to 1, paying 10.
        Assert.True(Until(() => hole.合并状态 == 10, 3));
        Assert.Equal(1, ball.合并状态);
        Assert.Equal(10, GM.mui.金币);
        // The hole turns at least 60 degrees before both objects are removed.
        Assert.True(Until(() => hole.transform.eulerAngles.z >= 60, 1));
        Assert.True(Until(() => hole == null && ball == null, 1));
    }

    [Fact]
    public void Job6_SpecialBallCostStartsAt100ThenGrowsAndTooFewCoinsIsRefused()
    {
        PlayerPrefs.SetInt("gdr", 5);
        PlayerPrefs.SetInt("gdl", 50000000);
        Host.Start();
        Run("wait 0.1");
        Assert.Equal(100, GM.获取闪电球消耗());
        Run("click GM 购买闪电球");
        Assert.Equal(550000000 - 500, GM.金币);
        Assert.Equal((long)(110000000L * (0.02f + 1 / 200.0f)), GM.获取闪电球消耗());
        GM.金币 = 10;
        Run("click GM 购买闪电球");
        Assert.Equal("已有金币不足！", TextOf("提示信息"));
        Assert.Equal(10, GM.金币);
    }

    [Fact]
    public void Job6_LightningExplodesEveryBallOfTheTouchedTier()
    {
        ClearBox();
        GM.金币 = 500;
        Run("click GM 购买闪电球");
        // Two tier-1 balls 3.5 apart and one tier-2 ball check that lightning clears every ball of
        // the touched tier and only that tier, paying 2.
        var a = Place(1, 0, -5.07f);
        var b = Place(1, 3.5f, -5.07f);
        var c = Place(2, -3.5f, -4.9f);
        Assert.True(Until(() => Waiting != null, 3));
        Run("click GM 发射");
        Assert.True(Until(() => a == null && b == null, 3));
        Assert.Equal(0, c.合并状态);
        Assert.Equal(2, GM.mui.金币);
        Assert.Contains("sound: 闪电", Printed());
    }

    [Fact]
    public void Job6_SwallowEatsTheBallsItPassesThrough()
    {
        ClearBox();
        GM.金币 = 500;
        Run("click GM 购买吞噬球");
        // The swallow ball drops at x 0 through the tier-2 ball; the tier-1 ball at x 3.5 is off
        // its path and must stay unmerged.
        var a = Place(2, 0, -4.9f);
        var c = Place(1, 3.5f, -5.07f);
        Assert.True(Until(() => Waiting != null, 3));
        var swallow = Waiting;
        Run("click GM 发射");
        Assert.True(Until(() => swallow == null, 3));
        Assert.True(a == null);
        Assert.Equal(0, c.合并状态);
        Assert.Equal(10, GM.mui.金币);
    }

    [Fact]
    public void Job7_RedPacketFedToZeroOpensAndItsAdPaysFiveTimes()
    {
        ClearBox();
        // Setting 当局 to 80 makes a red packet appear within two seconds.
        GM.当局 = 80;
        Assert.True(Until(() => Balls.Any(b => b.类型 == 100), 2));
        var packet = Balls.Single(b => b.类型 == 100);
        Run("wait 0.1");
        // A new packet needs 3 to 9 feeds, and its 数量 label shows that count.
        Assert.InRange(packet.次数, 3, 9);
        Assert.Equal(packet.次数.ToString(), packet.transform.Find("数量").GetComponent<TextMeshPro>().text);
        // With one feed left and tier 2 as the current value, a single tier-1 ball dropped on it
        // opens the packet.
        packet.次数 = 1;
        packet.当前类型值 = 2;
        Run("wait 2.5");
        Place(1, packet.transform.position.x, 3);
        Assert.True(Until(() => State(GM.红包界面) == "红包出", 3));
        long amount = GM.红包金币总数;
        Assert.InRange(amount, 1000000, 250000000);
        Run("click GM 确认获得红包");
        // Confirming pays five times the packet amount and adds one to the daily ad count; once
        // that count is 30 the same click only shows the limit message and pays nothing.
        Assert.Equal(amount * 5, GM.金币);
        Assert.Equal("红包退", State(GM.红包界面));
        Assert.Equal(1, GM.每日广告限制);
        GM.每日广告限制 = 30;
        Run("click GM 确认获得红包");
        Assert.Equal("今日红包次数已用完, 明天再试吧！", TextOf("提示信息"));
        Assert.Equal(amount * 5, GM.金币);
    }

    [Fact]
    public void Job7_FeedingCountsDownOncePicksANewTierAndOnlyTheTierBelowFeeds()
    {
        ClearBox();
        Run("click GM 创建红包");
        var packet = Balls.Single(b => b.类型 == 100);
        Run("wait 3");
        // A packet waiting for tier 3 is fed a tier-2 ball, the tier just below.
        packet.次数 = 5;
        packet.当前类型值 = 3;
        Place(2, packet.transform.position.x, 4);
        // One feed lowers 次数 from 5 to 4, updates the label and sprite, and resets 倒计时 to the
        // current time.
        Assert.True(Until(() => packet.次数 == 4, 3));
        Assert.Equal("4", packet.transform.Find("数量").GetComponent<TextMeshPro>().text);
        Assert.Same(packet.图[packet.当前类型值 - 1], packet.transform.Find("当前图").GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(Time.time, packet.倒计时, 1);
        packet.当前类型值 = 3;
        // A tier-0 ball is not the tier below 3, so 次数 stays at 4.
        Place(0, packet.transform.position.x, 4);
        Run("wait 2");
        Assert.Equal(4, packet.次数);
    }

    [Fact]
    public void Job7_UnfedFor180SecondsTheRedPacketGreysAndDies()
    {
        ClearBox();
        Run("click GM 创建红包", "wait 0.1");
        var packet = Balls.Single(b => b.类型 == 100);
        // Moving 倒计时 back 90 s, half of the 180 s limit, sets the grey overlay's alpha to about
        // 0.5.
        packet.倒计时 -= 90;
        Run("wait 0.1");
        Assert.Equal(0.5, packet.灰.GetComponent<SpriteRenderer>().color.a, 1);
        // Another 90 s reaches 180 s: the packet turns into type 101 and its label reads "??".
        packet.倒计时 -= 90;
        Run("wait 0.1");
        Assert.Equal(101, packet.类型);
        Assert.Equal("??", packet.transform.Find("数量").GetComponent<TextMeshPro>().text);
    }

    [Fact]
    public void Job7_NoMoreThanTwelveRedPackets()
    {
        ClearBox();
        // Twelve packets are created by hand, then 当局 is set to 80, which would otherwise add a
        // packet.
        for (int i = 0; i < 12; i++)
        {
            Run("click GM 创建红包");
        }
        GM.当局 = 80;
        Assert.True(Until(() => Waiting != null, 3));
        // The count stays at twelve, so the cap blocks that extra packet.
        Assert.Equal(12, Balls.Count(b => b.类型 == 100));
    }

    [Fact]
    public void Job8_BallOnTheLineEndsTheRoundWithSettlementAndTopScore()
    {
        ClearBox();
        Place(5, 3, -4.4f);
        // The same held ball as in EndRound, checked step by step here.
        Place(0, -3, 5).GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        Run("wait 2.5");
        // After 2.5 s the round is still running, but the line shows 终点线 as a warning.
        Assert.Equal(0, GM.游戏状态);
        Assert.Equal("终点线", State(GameObject.Find("终点")));
        Assert.True(Until(() => GM.游戏状态 == 1, 2));
        // In state 1 the balls have lost their Rigidbody2D and can no longer move.
        Assert.Null(Balls.First().GetComponent<Rigidbody2D>());
        Assert.True(Until(() => GM.游戏状态 == 3, 3));
        Assert.Empty(Balls);
        Assert.Equal("结算", State(GM.结算));
        // The tier-5 ball pays 1 万, so the settlement shows "1 万元" and that amount becomes the top
        // score.
        Assert.Equal("1 万元", TextOf("结算金币"));
        Assert.InRange(GM.最高金币, 10000, 11000);
        Assert.Equal(GM.mui.金币, GM.最高金币);
    }

    [Fact]
    public void Job8_TheLineCountResetsAfterAClearSecond()
    {
        ClearBox();
        var held = Place(0, -3, 5);
        held.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
        var check = GameObject.Find("DiceCheck1").GetComponent<DiceCheck>();
        // Until 计时3秒 reaches 2, the held ball counts as two seconds on the line.
        Assert.True(Until(() => check.计时3秒 == 2, 3));
        UnityEngine.Object.Destroy(held.gameObject);
        // With the line clear for 1.2 s, the count returns to 0 and the line goes back to 终点2
        // without ending the round.
        Run("wait 1.2");
        Assert.Equal(0, check.计时3秒);
        Assert.Equal(0, GM.游戏状态);
        Assert.Equal("终点2", State(GameObject.Find("终点")));
    }

    [Fact]
    public void Job9_CollectPaysFiveTimesThenANewGameKeepsWalletAndPlays()
    {
        EndRound();
        long round = GM.mui.金币;
        var old = GM;
        Printed();
        // Collecting adds five times the round amount to the wallet, saves it under "gdl" and
        // plays 到账.
        Run("click GM 获取金币");
        Assert.Equal(round * 5, old.金币);
        Assert.Equal((int)(round * 5), PlayerPrefs.GetInt("gdl"));
        Assert.Contains("sound: 到账", Printed());
        // A new game manager takes over within 8 s; it keeps the wallet and counts one play.
        Assert.True(Until(() => GM != old, 8));
        Run("wait 0.1");
        Assert.Equal(round * 5, GM.金币);
        Assert.Equal(1, GM.游玩次数);
    }

    [Fact]
    public void Job9_TripleAfterTheRewardedAdPaysFifteenTimes()
    {
        EndRound();
        long round = GM.mui.金币;
        // The triple reward triples the round amount, so 1 万 is shown as 3 万, and the wallet gains
        // 15 times the original; state 4 follows.
        Run("click GM 获取3倍金币");
        Assert.Equal(round * 3, GM.mui.金币);
        Assert.Equal("3 万元", TextOf("结算金币"));
        Assert.Equal(round * 15, GM.金币);
        Assert.Equal(4, GM.游戏状态);
    }

    [Fact]
    public void Job9_OfflineCollectPaysNothing()
    {
        // With no network reachable, collecting pays nothing.
        Application.internetReachability = NetworkReachability.NotReachable;
        Host.Start();
        EndRound();
        Run("click GM 获取金币");
        Assert.Equal(0, GM.金币);
    }

    [Fact]
    public void Job10_AmountsFromTenThousandAreSpokenClipByClip()
    {
        ClearBox();
        Printed();
        // 12345 is spoken as the header and 1, then 万 and 元; the 2345 below ten thousand is not
        // spoken.
        GM.mui.增加金币(12345);
        Run("wait 1.25");
        Assert.Equal(new[] { "语音头", "语音1" }, Spoken(Printed()));
        Run("wait 2");
        Assert.Equal(new[] { "语音万", "语音元" }, Spoken(Printed()));
        // Amounts under 10000, such as 9999, are not spoken at all.
        GM.mui.增加金币(9999);
        Run("wait 3");
        Assert.Empty(Spoken(Printed()));
    }

    [Fact]
    public void Job10_SpokenOrderWithInnerZerosTenThousandsAndHundredMillions()
    {
        ClearBox();
        // Each pair is an amount and its clips after 语音头; for example 1005 becomes 1 千 0 5 元, with
        // the inner zero spoken once.
        foreach (var (amount, clips) in new[] { (1005L, "语音1 语音千 语音0 语音5 语音元"), (120000L, "语音1 语音十 语音2 语音万 语音元"), (350000000L, "语音3 语音亿 语音元") })
        {
            Printed();
            GM.语音播报(amount);
            GM.开始播放语音();
            Run("wait 4");
            Assert.Equal("语音头 " + clips, string.Join(" ", Spoken(Printed())));
        }
    }

    [Fact]
    public void CoinUi_ShowsYuanWanYiAndTheRemainder()
    {
        Run("wait 0.1");
        var ui = GM.mui;
        // The display splits the amount into its largest unit plus a remainder: 9999 shows "9999
        // 元", 10000 shows "1 万元" with remainder "余 0 元", and 123456789 shows "1 亿元" with remainder
        // "余 2345 万元".
        ui.金币 = 0;
        ui.增加金币(9999);
        Assert.Equal("9999 元", TextOf("分数"));
        ui.增加金币(1);
        Assert.Equal("1 万元", TextOf("分数"));
        Assert.Equal("余 0 元", TextOf("余"));
        ui.增加金币(123446789);
        Assert.Equal("1 亿元", TextOf("分数"));
        Assert.Equal("余 2345 万元", TextOf("余"));
    }

    [Fact]
    public void Dice_FaceTwoOnlyWithAdsOn()
    {
        Run("wait 0.1");
        var dice = GM.骰子.GetComponent<touzi>();
        // With this non-zero value, 3000 rolls must never give face 2 and must give face 3 between
        // 800 and 1150 times.
        GM.广告开关 = 4876315;
        var off = Enumerable.Range(0, 3000).Select(_ => dice.获取随机值()).ToArray();
        Assert.DoesNotContain(2, off);
        Assert.InRange(off.Count(f => f == 3), 800, 1150);
        // With 广告开关 at 0, face 2 must come up between 500 and 820 times in 3000 rolls.
        GM.广告开关 = 0;
        Assert.InRange(Enumerable.Range(0, 3000).Count(_ => dice.获取随机值() == 2), 500, 820);
    }
}
