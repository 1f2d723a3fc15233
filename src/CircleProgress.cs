using UnityEngine;
using UnityEngine.UI;

public class CircleProgress : MonoBehaviour
{
    public Image progressCircle; // 引用UI Image组件
    public Text text;
    private float targetProgress; // 目标进度
    private float currentProgress; // 当前进度
    [SerializeField]
    private float smoothSpeed = 0.5f; // 平滑速度，可以调整这个值来控制进度条增加的速度
    // Start is called before the first frame update
    void Start()
    {
        targetProgress = 100f; // 设置目标进度为100
    }

    // Update is called once per frame
    void Update()
    {
        if (currentProgress < targetProgress)
        {
            // The progress grows by a fixed step each frame, not scaled by time. At 0.5 it takes
            // 200 frames to reach 100.
            currentProgress += smoothSpeed; // 平滑增加进度值
            if (currentProgress >= targetProgress)
            {
                // This clamp keeps fillAmount from going past 1 and the label from going past
                // 100%.
                currentProgress = targetProgress; // 达到目标值时停止
            }
            progressCircle.fillAmount = currentProgress / 100; // 更新进度条
            text.text = ((int)currentProgress).ToString() + "%";
        }
    }
}
