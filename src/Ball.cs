/*
 * Drives one ball's life in a merge game: Update runs a state machine keyed on 合并状态, while the 2D
 * collision and trigger callbacks decide when a ball leaves state 0. When two idle balls of equal
 * 类型 below 9 touch, the faster one takes state 1 (slides to the other and shrinks away) and the
 * slower takes state 2 (shrinks and spawns pl.球[类型 + 1]); a pair of 类型 9 both take state 1.
 * Objects tagged 黑洞, 闪电链, 吞噬 and 红包 consume balls through the same state 1 path. Each removal adds
 * coins on the shared CoinUi and 经验 on the shared player, and 爆炸音效 advances the player's shared
 * combo counters.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// Target scale: while in state 0, Update grows x and y by 变大量 per second until x reaches this
    /// value.
    /// </summary>
    public float 大小;
    public player pl;
    public int 类型;
    public GameObject[] 爆炸特效;
    public float 移动速度;
    public float 缩小量;
    public float 变大量;
    public float 黑洞量;
    /// <summary>
    /// 0 idle, 1 slide to 目标位置 and shrink, 2 shrink and spawn the next 类型, 10 grow and spin then
    /// vanish; set by this ball or by the other ball in a collision.
    /// </summary>
    public int 合并状态;
    public Vector2 目标位置;
    /// <summary>
    /// Guards state 2 so only one next-level ball is spawned, even though Update runs that branch
    /// every frame until destruction.
    /// </summary>
    public bool 新球创建;
    public CoinUi ui;
    /// <summary>
    /// When true, this ball's own collision and trigger callbacks return at once, and a 黑洞, 闪电链 or
    /// 吞噬 object with it set does not consume others.
    /// </summary>
    public bool 等待;
    public GameObject 爆炸金币;
    public float BOOMRADIUS;

    public float FORCE;
    /// <summary>
    /// For 类型 100: hits still needed; Start picks 3 to 9 because Range excludes its int maximum,
    /// each accepted hit lowers it, and 999 is set once the ball turns 101.
    /// </summary>
    public int 次数;
    /// <summary>
    /// 1 to 7, rolled by 随机值; the 类型 100 object accepts a ball only if that ball's 类型 equals this
    /// minus 1.
    /// </summary>
    public int 当前类型值;
    public Sprite[] 图;
    /// <summary>
    /// Time.time of Start or of the last accepted hit; the 180-second fade and the switch to 101
    /// are measured from it.
    /// </summary>
    public float 倒计时;
    public GameObject 灰;
    void Start()
    {
        新球创建 = false;
        pl = GameObject.Find("GM").GetComponent<player>();
        ui = GameObject.Find("UI").GetComponent<CoinUi>();
        合并状态 = 0;
        // Only 类型 100 balls roll a hit count; 判断次数 then rolls 当前类型值 and writes the count to the 数量
        // label.
        if (类型==100)
        {
            次数 = UnityEngine.Random.Range(3, 10);
            判断次数();
        }
        倒计时 = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (合并状态==0)
        {

            // Growth is linear in time and adds the same amount to x and y, so with 变大量 2 a ball
            // at scale 0 reaches 大小 1 in about half a second; the two-argument Vector3 sets z to
            // 0.
            if (this.transform.localScale.x<大小)
            {
                this.gameObject.transform.localScale = new Vector3(this.gameObject.transform.localScale.x + 变大量 * Time.deltaTime, this.gameObject.transform.localScale.y + 变大量 * Time.deltaTime);

            }
            if (类型==100)
            {
               
                // The overlay 灰 fades in over 180 seconds: 90 seconds after 倒计时 its alpha is 0.5.
                // Past 180 the ball becomes 类型 101, which no 红包 branch accepts and for which 获得金币
                // pays 0.
                灰.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, (Time.time - 倒计时)/180);
                if (Time.time - 倒计时 > 180)
                {
                    次数 = 999;
                    类型 = 101;
                    this.transform.Find("数量").GetComponent<TextMeshPro>().text = "??";
                }
            }
          
        }
        // 合并状态 1球向中间靠拢变小球消失， 2 中间球变小并生成下一级球
        if (合并状态 ==1)
        {
            // 移动速度 is a distance per frame, not scaled by deltaTime, so the slide speed follows
            // the frame rate.
            transform.position = Vector2.MoveTowards(transform.position, 目标位置, 移动速度);
            if (this.gameObject.transform.localScale.x > 0)
            {
                // Scale is multiplied by 缩小量 each frame; the ball ends when x falls to 0.1 or when
                // it reaches 目标位置, whichever comes first, and a 类型 100 ball opens the reward
                // screen with 获取红包金额 only while 游戏状态 is 0.
                this.gameObject.transform.localScale *= 缩小量;
            }
            if (this.gameObject.transform.localScale.x <= 0.1f)
            {
                if (类型==100&&pl.游戏状态==0)
                {
                    pl.打开红包界面(获取红包金额());
                }
                Destroy(gameObject);
            }
            else if (Vector2.Distance(transform.position, 目标位置) < 0.01f)
            {
                if (类型 == 100 && pl.游戏状态 == 0)
                {
                    pl.打开红包界面(获取红包金额());
                }
                Destroy(gameObject);

            }
        }
        else if (合并状态 == 2)
        {
            if (this.gameObject.transform.localScale.x > 0)
            {
                this.gameObject.transform.localScale *= 缩小量;
            }
            if (this.gameObject.transform.localScale.x <= 0.1f)
            {
               
                Destroy(gameObject);  //删除游戏物体

            }
            // Destroy is deferred to the end of the frame, so the spawn still happens on the frame
            // the shrink finishes. The new ball starts at scale 0 and grows through its own state
            // 0 branch; the 类型 < 9 check at merge time keeps the index 类型 + 1 at 9 or below.
            if (!新球创建)
            {
                新球创建 = true;
                GameObject go = UnityEngine.Object.Instantiate(pl.球[类型 + 1]);
                go.transform.position = this.transform.position;
                go.transform.localScale = new Vector3(0, 0, 0);
                go.transform.parent = this.transform.parent;
            }
        }
        else if (合并状态 == 10) //10 黑洞变大旋转后消失
        {
            // Scale grows by the fraction 黑洞量 of itself per second, so the growth compounds, and
            // the ball turns 30 degrees each frame until x reaches 1.5.
            if (this.gameObject.transform.localScale.x < 1.5f)
            {
                this.gameObject.transform.localScale += this.gameObject.transform.localScale * 黑洞量 * Time.deltaTime;
                this.gameObject.transform.Rotate(new Vector3(0, 0, 30));
            }
            else
            {
                Destroy(gameObject);  //删除游戏物体
            }
        }
        // Checked in every state, so any ball that falls below y = -8 is removed.
        if (this.gameObject.transform.position.y < -8)
        {
            Destroy(gameObject);  //删除游戏物体
        }
    }
    /// <summary>
    /// The first call while pl.游玩次数 is at most 1 and pl.首次 is at most 0 sets 首次 to 1 and returns
    /// 10000 to 24999. Otherwise Range(0,100) &lt;= 10 matches 11 of 100 values, so about 11% of
    /// calls return 2000 to 9999 and the rest 100 to 4999.
    /// </summary>
    private int 获取红包金额()
    {
        if (pl.游玩次数<=1&&pl.首次<=0)
        {
            pl.首次 = 1;
            return UnityEngine.Random.Range(10000,25000);
        }
        if (UnityEngine.Random.Range(0,100)<=10)
        {
            return UnityEngine.Random.Range(2000, 10000);
        }
        return  UnityEngine.Random.Range(100, 5000);


    }
    void FixedUpdate()
    {


    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (等待)
        {
            return;
        }
        // Merges only equal 类型 0 to 8 when both balls are idle; 类型 9 pairs are handled by the next
        // block.
        if (collision.gameObject.tag == "球" && collision.gameObject.GetComponent<Ball>().类型 == 类型 && collision.gameObject.GetComponent<Ball>().类型 < 9 && 合并状态 == 0 && collision.gameObject.GetComponent<Ball>().合并状态 == 0)
        {
            // Both balls receive this callback for one contact. Requiring a strictly larger sum of
            // absolute velocity components lets only the faster ball run the merge; with equal
            // sums neither does.
            if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y))
            {
               
                // Colliders and rigidbodies of both balls are removed so physics stops moving them
                // and no further contacts fire during the animation.
                Destroy(this.gameObject.GetComponent<CircleCollider2D>());
                Destroy(this.gameObject.GetComponent<Rigidbody2D>());
                Destroy(collision.gameObject.GetComponent<CircleCollider2D>());
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
                // This ball slides into the other's position while the other, in state 2, spawns
                // the next 类型 there. Example: two 类型 3 balls give 100 coins, 4 经验 and a 类型 4 ball.
                目标位置 = collision.gameObject.transform.position;
                合并状态 = 1;
                collision.gameObject.GetComponent<Ball>().合并状态 = 2;

                var go = UnityEngine.Object.Instantiate(爆炸特效[类型]);
                go.transform.position = collision.gameObject.transform.position;
                ui.增加金币(获得金币());
                // 爆炸音效 also updates pl.连击 and pl.上一次连击 as it picks the sound.
                SoundManager.Instance.PlayEffect(爆炸音效());
                pl.经验 += 类型+1;
                if (类型==8)
                {
                    SoundManager.Instance.PlayEffect(SoundName.合出一个亿);
                }
                // When 爆炸模式 is positive the merge also pushes nearby balls; the 类型 9 block does
                // this unconditionally.
                if (pl.爆炸模式>0)
                {
                    CreateBoom(this.transform.position);
                }
                爆炸金币显示();
            }

        }
        // Two 类型 9 balls do not combine into anything: both slide toward each other's position and
        // shrink, each gets an effect, and pl.出骰子 is called.
        if (collision.gameObject.tag == "球" && collision.gameObject.GetComponent<Ball>().类型 == 类型 && collision.gameObject.GetComponent<Ball>().类型 == 9 && 合并状态 == 0 && collision.gameObject.GetComponent<Ball>().合并状态 == 0)
        {

            if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(GetComponent<Rigidbody2D>().velocity.y) > Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.x) + Mathf.Abs(collision.gameObject.GetComponent<Rigidbody2D>().velocity.y))
            {
             
                Destroy(this.gameObject.GetComponent<CircleCollider2D>());
                Destroy(this.gameObject.GetComponent<Rigidbody2D>());
                Destroy(collision.gameObject.GetComponent<CircleCollider2D>());
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
                目标位置 = collision.gameObject.transform.position;
                合并状态 = 1;
                collision.gameObject.GetComponent<Ball>().合并状态 = 1;
                collision.gameObject.GetComponent<Ball>().目标位置 = transform.position;

                var go = UnityEngine.Object.Instantiate(爆炸特效[类型]);
                go.transform.position = collision.gameObject.transform.position;
                var go2 = UnityEngine.Object.Instantiate(爆炸特效[类型]);
                go2.transform.position = transform.position;
                ui.增加金币(获得金币());
                SoundManager.Instance.PlayEffect(爆炸音效());
                pl.出骰子();
                pl.经验 += 类型 + 1;
                CreateBoom(this.transform.position);
                爆炸金币显示();
            }
           
        }
        // The 黑洞 object must carry a Ball; it switches to state 10 while this ball shrinks in
        // place. 类型 100 and above use effect 9, since otherwise 爆炸特效 is indexed by 类型.
        if (collision.gameObject.tag == "黑洞" && !(collision.gameObject.GetComponent<Ball>().等待))
        {
           
            Destroy(this.gameObject.GetComponent<CircleCollider2D>());
            Destroy(this.gameObject.GetComponent<Rigidbody2D>());
            目标位置 = this.gameObject.transform.position;
            合并状态 = 1;
            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            collision.gameObject.GetComponent<Ball>().合并状态 = 10;
            if (类型<100)
            {
                GameObject explodeEffect = UnityEngine.Object.Instantiate(爆炸特效[类型]);
                explodeEffect.transform.position = this.gameObject.transform.position;
            }
            else //如果是红包 出特效9
            {
                GameObject explodeEffect = UnityEngine.Object.Instantiate(爆炸特效[9]);
                explodeEffect.transform.position = this.gameObject.transform.position;
            }
            ui.增加金币(获得金币());
            SoundManager.Instance.PlayEffect(SoundName.黑洞);
            爆炸金币显示();
            pl.经验 += 类型 + 1;
        }
        // Unlike the 黑洞 path, both this ball and the 闪电链 object shrink away, and pl.按类型爆炸 receives
        // this ball's 类型.
        if (collision.gameObject.tag == "闪电链" && !(collision.gameObject.GetComponent<Ball>().等待))
        {
            
            Destroy(this.gameObject.GetComponent<CircleCollider2D>());
            Destroy(this.gameObject.GetComponent<Rigidbody2D>());
            Destroy(collision.gameObject.GetComponent<CircleCollider2D>());
            Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
            目标位置 = this.gameObject.transform.position;
            合并状态 = 1;
            collision.gameObject.GetComponent<Ball>().合并状态 = 1;
            if (类型 < 100)
            {
                GameObject explodeEffect = UnityEngine.Object.Instantiate(爆炸特效[类型]);
                explodeEffect.transform.position = this.gameObject.transform.position;
            }
            else //如果是红包 出特效9
            {
                GameObject explodeEffect = UnityEngine.Object.Instantiate(爆炸特效[9]);
                explodeEffect.transform.position = this.gameObject.transform.position;
            }
            ui.增加金币(获得金币());
            pl.按类型爆炸(类型);
            爆炸金币显示();
            pl.经验 += 类型 + 1;
        }
        // Any exception in the 红包 checks is caught and ignored, so the callback ends with whatever
        // steps already ran.
        try
        {
            // This ball is accepted when the 类型 100 object's 当前类型值 minus 1 equals its 类型; for
            // example, 当前类型值 3 takes a 类型 2 ball. The accepted ball slides into the 红包 and
            // shrinks, and the 红包 loses one 次数, rolls a new 当前类型值 and restarts its fade.
            if (collision.gameObject.tag == "红包" && collision.gameObject.GetComponent<Ball>().当前类型值 - 1 == 类型 && !等待 && collision.gameObject.GetComponent<Ball>().类型 == 100)
            {
                Destroy(this.gameObject.GetComponent<CircleCollider2D>());
                Destroy(this.gameObject.GetComponent<Rigidbody2D>());
                目标位置 = collision.gameObject.transform.position;
                合并状态 = 1;

                var go = UnityEngine.Object.Instantiate(爆炸特效[类型]);
                go.transform.position = this.transform.position;
                ui.增加金币(获得金币());
                SoundManager.Instance.PlayEffect(爆炸音效());
                pl.经验 += 类型 + 1;
                collision.gameObject.GetComponent<Ball>().次数 -= 1;
                collision.gameObject.GetComponent<Ball>().判断次数();
                collision.gameObject.GetComponent<Ball>().倒计时 = Time.time;


            }
            else if (gameObject.tag == "红包" && collision.gameObject.GetComponent<Ball>().类型 == 当前类型值 - 1 && !collision.gameObject.GetComponent<Ball>().等待 && 类型 == 100)
            {

                
                Destroy(collision.gameObject.GetComponent<CircleCollider2D>());
                Destroy(collision.gameObject.GetComponent<Rigidbody2D>());
                collision.gameObject.GetComponent<Ball>().目标位置 = gameObject.transform.position;
                collision.gameObject.GetComponent<Ball>().合并状态 = 1;

                var go = UnityEngine.Object.Instantiate(爆炸特效[类型]);
                go.transform.position = collision.transform.position;
                ui.增加金币(collision.gameObject.GetComponent<Ball>().获得金币());
                SoundManager.Instance.PlayEffect(collision.gameObject.GetComponent<Ball>().爆炸音效());
                pl.经验 += collision.gameObject.GetComponent<Ball>().类型 + 1;
                次数 -= 1;
                判断次数();
                倒计时 = Time.time;

            }

        }
        catch (Exception)
        {
        }
        
    }
    /// <summary>
    /// At 0 or below the 红包 enters state 1 at its own position, so Update shrinks it and, while
    /// 游戏状态 is 0, opens the reward screen; otherwise a new 当前类型值 is rolled. The 数量 label shows the
    /// count either way.
    /// </summary>
    public void 判断次数()
    {
        if (次数<=0)
        {
            目标位置 = transform.position;
            合并状态 = 1;
        }
        else
        {
            随机值();
        }
       this.transform.Find("数量").GetComponent<TextMeshPro>().text =   次数.ToString();
    }

    public void 随机值()
    {
        // Range(0,10000) gives 0 to 9999, so the last branch takes every remaining value: weights
        // are 12%, 18%, 25%, 20%, 13%, 8% and 4% for values 1 to 7. For example, 4000 gives 3. 图
        // must hold at least 7 sprites.
        int num = UnityEngine.Random.Range(0, 10000);
        if (num < 1200)
        {
            当前类型值 = 1;
        }
        else if (num < 3000)
        {
            当前类型值 = 2;
        }
        else if (num < 5500)
        {
            当前类型值 = 3;
        }
        else if (num < 7500)
        {
            当前类型值 = 4;
        }
        else if (num < 8800)
        {
            当前类型值 = 5;
        }
        else if (num < 9600)
        {
            当前类型值 = 6;
        }
        else if (num < 10000)
        {
            当前类型值 = 7;
        }
       this.gameObject.transform.Find("当前图").GetComponent<SpriteRenderer>().sprite = 图[当前类型值-1];
    }
    /// <summary>
    /// Spawns the floating coin label; both of its texts show 获得金币 for this ball's 类型, for example
    /// 1000 for 类型 4.
    /// </summary>
    public void 爆炸金币显示()
    {
        var go = UnityEngine.Object.Instantiate(爆炸金币);
        go.transform.position = this.transform.position;
        go.GetComponent<moveToUi>().数值[0].text = 获得金币().ToString();
        go.GetComponent<moveToUi>().数值[1].text = 获得金币().ToString();
    }
    SoundName 爆炸音效()
    {
        // Within 0.5 seconds of the previous sound, the shared combo rises by one, capped at 9,
        // and plays boom(连击+1): combo 4 becomes 5 and plays boom6. Otherwise the combo restarts at
        // this ball's 类型, so a 类型 7 merge plays boom8 and a quick follow-up plays boom9. Values
        // outside 0 to 9, such as 类型 100, fall back to boom1.
        if (Time.time-pl.上一次连击<0.5f)
        {
            if (pl.连击+1 < 10)
            {
                pl.连击++;
            }
         
            pl.上一次连击 = Time.time;
            switch (pl.连击)
            {
                case 0:
                    return  SoundName.boom1;
                case 1:
                    return SoundName.boom2;
                case 2:
                    return SoundName.boom3;
                case 3:
                    return SoundName.boom4;
                case 4:
                    return SoundName.boom5;
                case 5:
                    return SoundName.boom6;
                case 6:
                    return SoundName.boom7;
                case 7:
                    return SoundName.boom8;
                case 8:
                    return SoundName.boom9;
                case 9:
                    return SoundName.boom10;
            }
            return SoundName.boom1;
        }
        pl.上一次连击 = Time.time;
        pl.连击 = 类型;
        switch (类型)
        {
            case 0:
                return SoundName.boom1;
            case 1:
                return SoundName.boom2;
            case 2:
                return SoundName.boom3;
            case 3:
                return SoundName.boom4;
            case 4:
                return SoundName.boom5;
            case 5:
                return SoundName.boom6;
            case 6:
                return SoundName.boom7;
            case 7:
                return SoundName.boom8;
            case 8:
                return SoundName.boom9;
            case 9:
                return SoundName.boom10;
        }
        return SoundName.boom1;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (等待)
        {
            return;
        }
        // Trigger version of the 黑洞 path: only this ball is consumed, and the 吞噬 object is left
        // unchanged.
        if (collision.gameObject.tag == "吞噬" && !collision.gameObject.GetComponent<Ball>().等待)
        {
            Destroy(this.gameObject.GetComponent<CircleCollider2D>());
            Destroy(this.gameObject.GetComponent<Rigidbody2D>());
            目标位置 = this.gameObject.transform.position;
            合并状态 = 1;
            if (类型 < 100)
            {
                GameObject explodeEffect = UnityEngine.Object.Instantiate(爆炸特效[类型]);
                explodeEffect.transform.position = this.gameObject.transform.position;
            }
            else //如果是红包 出特效9
            {
                GameObject explodeEffect = UnityEngine.Object.Instantiate(爆炸特效[9]);
                explodeEffect.transform.position = this.gameObject.transform.position;
            }
            ui.增加金币(获得金币());
            爆炸金币显示();
            SoundManager.Instance.PlayEffect(SoundName.黑洞);

            pl.经验 += 类型 + 1;
        }
    }
    /// <summary>
    /// From 1 at 类型 1, each step of 类型 multiplies the payout by 10; 类型 0 pays nothing, 类型 100 pays
    /// 10000 and any other value pays 0.
    /// </summary>
    public int 获得金币()
    {
        switch (类型)
        {
            case 0:
                return 0;
            case 1:
                return 1;
            case 2:
                return 10;
            case 3:
                return 100;
            case 4:
                return 1000;
            case 5:
                return 10000;
            case 6:
                return 100000;
            case 7:
                return 1000000;
            case 8:
                return 10000000;
            case 9:
                return 100000000;
            case 100:
                return 10000;
            default:
                return 0;
        }
    }

    /// <summary>
    /// 爆炸特效 needs index 10 for 类型 10 and above.
    /// </summary>
    public void 爆炸()
    {
        if (类型<10)
        {
            var go = UnityEngine.Object.Instantiate(爆炸特效[类型]);
            go.transform.position = this.gameObject.transform.position;
        }
        else
        {
            var go = UnityEngine.Object.Instantiate(爆炸特效[10]);
            go.transform.position = this.gameObject.transform.position;

        }
    }
    /// <summary>
    /// Every collider within BOOMRADIUS of point whose object has a Rigidbody2D and the tag 球
    /// receives AddExplosionForce with FORCE.
    /// </summary>
    void CreateBoom(Vector3 point)
    {

        foreach (var col in Physics2D.OverlapCircleAll(point, BOOMRADIUS))
        {
            Rigidbody2D rig = col.GetComponent<Rigidbody2D>();
            if (rig && rig.gameObject.tag == "球")
            {
                rig.AddExplosionForce(FORCE, point, BOOMRADIUS, 1, ForceMode2D.Force);
            }
        }
    }
}
