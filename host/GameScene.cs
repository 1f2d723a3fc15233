// The game's one scene, built in code as the Unity scene would hold it: every object that the
// scripts look up or are handed, with plain values; the art is blank placeholders. The host loads
// it through the engine stand-in, which builds it again at each scene load; the tests reuse it.
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates: the parent setter
    /// keeps the world position, then position is stored relative to the parent. With no parent the
    /// object is a root at (x, y).
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(x, y);
        return go;
    }

    static Text 文字(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static GameObject 动画(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>
    /// Builds an effect with a DestroyTimer and empty named children, then takes the whole tree out
    /// of the scene with Engine.Prefab, so it is never found, updated or hit; only copies made from
    /// it take part.
    /// </summary>
    static GameObject 特效(string name, params string[] children)
    {
        var go = Obj(name);
        go.AddComponent<DestroyTimer>();
        foreach (var c in children)
        {
            Obj(c, go);
        }
        return Engine.Prefab(go);
    }

    /// <summary>
    /// Every ball gets the same speed, shrink, grow, black-hole, blast radius and force values;
    /// only name, tag, 类型 and 大小 differ. The uniform scale 大小 also scales the circle collider,
    /// whose default radius 0.5 gives a world radius of 大小 / 2. The ball stays in the scene until
    /// the caller makes it a prefab.
    /// </summary>
    static Ball 球(string name, string tag, int 类型, float 大小, GameObject[] 爆炸特效, GameObject 爆炸金币)
    {
        var go = Obj(name);
        go.tag = tag;
        go.transform.localScale = new Vector3(大小, 大小);
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Rigidbody2D>();
        var sprite = Obj("New Sprite", go).AddComponent<SpriteRenderer>();
        sprite.sprite = new Sprite(name);
        var b = go.AddComponent<Ball>();
        b.类型 = 类型;
        b.大小 = 大小;
        b.爆炸特效 = 爆炸特效;
        b.爆炸金币 = 爆炸金币;
        b.移动速度 = 0.1f;
        b.缩小量 = 0.8f;
        b.变大量 = 3;
        b.黑洞量 = 1.5f;
        b.BOOMRADIUS = 3;
        b.FORCE = 300;
        return b;
    }

    /// <summary>
    /// Image gets nine faces named 1 to 9, all at alpha 0, so no face is seen until one's alpha is
    /// raised to 1, which is the face the host's show command prints.
    /// </summary>
    static touzi 骰子(string name, int 类型, GameObject parent)
    {
        var go = 动画(name, parent);
        var image = Obj("Image", go);
        for (int i = 1; i <= 9; i++)
        {
            Obj(i.ToString(), image).AddComponent<CanvasGroup>().alpha = 0;
        }
        var t = go.AddComponent<touzi>();
        t.类型 = 类型;
        return t;
    }

    /// <summary>
    /// Gives count sprites named name0 to name(count - 1); for example 图("道具图", 3) gives 道具图0, 道具图1
    /// and 道具图2.
    /// </summary>
    static Sprite[] 图(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite(name + i)).ToArray();

    /// <summary>
    /// Runs inside Engine.Load while its loading flag is set, so AddComponent wakes nothing here:
    /// every field below is filled before Awake reaches any script.
    /// </summary>
    public static void Build()
    {
        var camera = Obj("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();

        // The box: two walls and the floor; balls below y -8 are removed by Ball itself.
        foreach (var (name, x, y, w, h) in new[] { ("左墙", -5.25f, 2f, 0.5f, 20f), ("右墙", 5.25f, 2f, 0.5f, 20f), ("地面", 0f, -6f, 11f, 0.5f) })
        {
            // The walls' inner faces are at x -5 and 5; the floor's top is at y -5.75 and it spans
            // x -5.5 to 5.5.
            Obj(name, null, x, y).AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        }
        var 主体 = Obj("主体");
        var 终点 = 动画("终点", null);
        for (int type = 1; type <= 2; type++)
        {
            // Two checks, types 1 and 2, both at world (-5.5, 5) under 终点.
            Obj("DiceCheck" + type, 终点, -5.5f, 5f).AddComponent<DiceCheck>().type = type;
        }

        var ui = Obj("UI");
        var mui = ui.AddComponent<CoinUi>();
        var canvas = Obj("Canvas", ui);
        mui.分数 = 文字("分数", canvas, "0 元");
        mui.分数.gameObject.AddComponent<Animator>();
        mui.金币t = 文字("金币", canvas, "0");
        mui.小值t = 文字("小值", canvas);
        mui.余 = 文字("余", canvas);
        var 结算 = 动画("结算", canvas);
        mui.结算金币 = 文字("结算金币", 结算);

        // Eleven effects, 爆炸特效0 to 爆炸特效10, shared by every ball.
        var 爆炸特效 = Enumerable.Range(0, 11).Select(i => 特效("爆炸特效" + i)).ToArray();
        var 爆炸金币 = Obj("爆炸金币");
        var move = 爆炸金币.AddComponent<moveToUi>();
        move.数值 = new[] { Obj("数值1", 爆炸金币).AddComponent<TextMeshPro>(), Obj("数值2", 爆炸金币).AddComponent<TextMeshPro>() };
        move.目标位置 = new Vector2(-3.5f, 8.6f);
        move.移动速度 = 0.3f;
        move.延迟时间 = 0.5f;
        // Taken out of the scene only after its two texts are attached, since Prefab removes the
        // tree as it stands at the call.
        Engine.Prefab(爆炸金币);
        // Ten balls of 类型 0 to 9 with size 1 + 0.35 × 类型: 球0 is 1, 球3 is 2.05, 球9 is 4.15.
        var 球们 = Enumerable.Range(0, 10).Select(i => 球("球" + i, "球", i, 1 + 0.35f * i, 爆炸特效, 爆炸金币).gameObject).ToArray();
        var 道具 = new[] { 球("黑洞球", "黑洞", 10, 1.2f, 爆炸特效, 爆炸金币), 球("闪电球", "闪电链", 11, 1.2f, 爆炸特效, 爆炸金币), 球("吞噬球", "吞噬", 12, 1.2f, 爆炸特效, 爆炸金币) };
        // 吞噬球's contacts give OnTriggerEnter2D instead of OnCollisionEnter2D, and it is never
        // pushed apart from what it touches.
        道具[2].GetComponent<CircleCollider2D>().isTrigger = true;
        var 红包 = 球("红包", "红包", 100, 0.4f, 爆炸特效, 爆炸金币);
        // Radius 2 at scale 0.4 gives a world radius of 0.8, four times the 0.2 that the default
        // radius would give at this scale.
        红包.GetComponent<CircleCollider2D>().radius = 2;
        Obj("数量", 红包.gameObject).AddComponent<TextMeshPro>();
        Obj("当前图", 红包.gameObject).AddComponent<SpriteRenderer>();
        红包.灰 = Obj("灰", 红包.gameObject);
        红包.灰.AddComponent<SpriteRenderer>();
        红包.图 = 图("红包图", 7);
        // Made prefabs after their children are added, so the children leave the scene with them:
        // 10 plain balls, 3 items and the red packet, 14 in all.
        foreach (var b in 球们.Concat(道具.Select(b => b.gameObject)).Append(红包.gameObject))
        {
            Engine.Prefab(b);
        }

        var 任务栏 = 动画("任务栏", canvas);
        var 广告描述 = Obj("广告描述", 任务栏);
        广告描述.AddComponent<CanvasGroup>();
        foreach (var n in new[] { "描述", "登录", "广告次数", "时间" })
        {
            文字(n, 广告描述);
        }
        var 爆炸描述 = Obj("爆炸描述", 任务栏);
        爆炸描述.AddComponent<CanvasGroup>();
        文字("1", Obj("广告按钮", 任务栏));
        // Seven check marks, 勾0 to 勾6, all hidden at the start.
        var 勾 = Enumerable.Range(0, 7).Select(i => Obj("勾" + i, 任务栏)).ToArray();
        foreach (var g in 勾)
        {
            g.SetActive(false);
        }
        var 称号动画 = 动画("称号动画", canvas);
        文字("1", 称号动画);
        var 等级框 = 动画("等级框", canvas);
        文字("等级", Obj("1", 等级框));
        var 提示 = 动画("提示", canvas);
        var 红包界面 = 动画("红包界面", canvas);
        var 兑换码界面 = 动画("兑换码界面", canvas);
        var 新手 = 动画("新手", canvas);
        新手.AddComponent<xinshou>();
        // One second after 新手's Animator plays 新手引导退, it sends 删 to 新手's scripts.
        新手.GetComponent<Animator>().SetEndEvent("新手引导退", "删", 1f);
        var 球数量 = Obj("球数量", canvas);
        球数量.AddComponent<Image>();

        var gm = Obj("GM");
        var pl = gm.AddComponent<player>();
        pl.特效大小 = 1;
        // 出现特效 and, below, 结算金币 are effect prefabs, kept out of the scene.
        pl.出现特效 = 特效("出现特效", "GameObject");
        pl.球 = 球们;
        pl.主体 = 主体;
        pl.球数量 = 球数量;
        pl.等待球变大 = 1.5f;
        pl.结算 = 结算;
        pl.结算金币 = 特效("结算金币");
        pl.开场动画 = 动画("开场动画", canvas);
        pl.称号动画 = 称号动画;
        pl.道具图 = 图("道具图", 3);
        pl.道具 = 道具.Select(b => b.gameObject).ToArray();
        pl.道具显示 = new[] { 文字("黑洞球价格", canvas), 文字("闪电球价格", canvas), 文字("吞噬球价格", canvas) };
        pl.勾 = 勾;
        pl.任务栏 = 任务栏;
        pl.最高分 = 文字("最高分", canvas).gameObject;
        pl.播报间隔时间 = 0.4f;
        pl.爆炸t = 文字("爆炸模式", 任务栏);
        // Two dice of 类型 1 and 2, each with nine hidden faces.
        pl.骰子 = 骰子("骰子", 1, canvas).gameObject;
        pl.等级骰子 = 骰子("等级骰子", 2, canvas).gameObject;
        pl.提示 = 提示;
        pl.提示信息 = 文字("提示信息", 提示);
        pl.保存的激活码 = new List<string>();
        pl.当前等级 = 文字("当前等级", canvas);
        pl.下一等级 = 文字("下一等级", canvas);
        pl.经验条 = Obj("经验条", canvas).AddComponent<Slider>();
        pl.等级框 = 等级框;
        pl.红包界面 = 红包界面;
        pl.红包金币 = 文字("红包金币", 红包界面);
        pl.红包rmb = 文字("红包rmb", 红包界面);
        pl.红包广告次数 = 文字("红包广告次数", 红包界面);
        pl.红包实体 = 红包.gameObject;
        pl.广告描述 = 广告描述;
        pl.爆炸描述 = 爆炸描述;
        pl.新手 = 新手;
        pl.打开网络 = 动画("网络提示", canvas);
        pl.打开提现 = 动画("提现界面", canvas);
        pl.激活码 = 文字("激活码", canvas);
        pl.兑换码界面 = 兑换码界面;
        pl.兑换码ty = 文字("兑换码", 兑换码界面);

        Obj("广告").AddComponent<Example>().gameId = "stand-in";
        var 加载 = Obj("加载", canvas).AddComponent<CircleProgress>();
        加载.progressCircle = Obj("圆", 加载.gameObject).AddComponent<Image>();
        加载.text = 文字("进度", 加载.gameObject);
        var ads = Obj("unityads").AddComponent<unityadss>();
        ads.gameid = "stand-in";
        ads.textmode = true;
        Obj("keystore").AddComponent<keystore>();
    }
}
