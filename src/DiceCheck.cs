/*
 * Watches a horizontal line for balls by casting a 100-unit ray to the right every frame. With
 * type 1 it acts as a timer: while a 球 is on the line, 计时3秒 goes up once per 1.3 seconds; it is
 * cleared after more than a second with no ball; and at 3, pl.游戏结束 is called. Any other type only
 * switches its parent's Animator between 终点线 (ball present) and 终点2 (line empty) and returns
 * before the timer.
 */
using UnityEngine;

public class DiceCheck : MonoBehaviour
{
    public int type;
    public player pl;
    public int 计时3秒;
    private float preTime = 0f ;
    public int 开始计时;
    void Start()
    {
        开始计时 = 0;
        pl = GameObject.Find("GM").GetComponent<player>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(this.transform.position, Vector3.right, 100);
        var 有球 = false;
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit2D hit = hits[i];

            if (hit.collider.gameObject.tag == "球")
            {
                开始计时 = 1;
                有球 = true ;
            }
        }
        if (type ==1)
        {
            if (!有球)
            {
                开始计时 = 0;
            }
        }
        else
        {
            if (有球 )
            {
                // The state check keeps Play from restarting the clip from time 0 on every frame.
                if (this.transform.parent.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("终点线") )
                {
                    return;
                }
                this.transform.parent.gameObject.GetComponent<Animator>().Play("终点线", 0, 0f);
                return;
       
            }
            else
            {
                if (this.transform.parent.gameObject.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("终点2"))
                {
                    return;
                }
                this.transform.parent.gameObject.GetComponent<Animator>().Play("终点2", 0, 0f);
                return;

            }
        }
       
        if (开始计时 > 0)
        {
            if (Time.time - preTime > 1.3f)
            {
                计时3秒 += 1;
                preTime = Time.time;
            }
        }
        else
        {
            if (Time.time - preTime > 1f)
            {
                if (计时3秒 > 0)
                {
                    计时3秒 = 0;
                }
                preTime = Time.time;
            }
        }
        // This runs every frame, so 游戏结束 is called again each frame until the count is cleared.
        if (计时3秒>=3)
        {
            pl.游戏结束();
        }
     
    }
}
