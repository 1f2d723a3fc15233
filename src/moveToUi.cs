/*
 * Moves a spawned label toward 目标位置 once 延迟时间 seconds have passed since Start, then destroys it
 * within 0.01 units. Speed per physics step starts at 0 and rises by 移动速度/60 each step, so it
 * reaches 移动速度 after 60 steps.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class moveToUi : MonoBehaviour
{
    public Vector2 目标位置;
    public float 移动速度;
    float 当前速度;
    public float 延迟;
    public float 延迟时间;
    public TextMeshPro[] 数值;
    void Start()
    {
        延迟 = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void FixedUpdate()
    {
        if (Time.time-延迟>延迟时间)
        {
            transform.position = Vector2.MoveTowards(transform.position, 目标位置, 当前速度);
            if (Vector2.Distance(transform.position, 目标位置) < 0.01f)
            {

                Destroy(gameObject);
            }
            if (当前速度<移动速度)
            {
                当前速度 += 移动速度 / 60;
            }
        }
      
    }
}
