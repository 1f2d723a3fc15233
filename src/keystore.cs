using UnityEngine;

public class keystore : MonoBehaviour
{
    public int 天日月类型;
    public int 奖励;
    public string 密码;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Builds a 32-character code: "jf", then 30 digits. Most digits are random 0-8, since Range
    /// excludes 9. Placed between them are the 天日月类型 digit(s), 奖励's last digit and tens, and the
    /// tens and units of hour, month, day and minute.
    /// </summary>
    public  void 生成密码()
    {
        密码 = "";
        密码 += "jf";
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += 天日月类型;
        密码 += ((int)(System.DateTime.Now.Hour/ 10f));
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += (奖励 % 10);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += ((int)(System.DateTime.Now.Month / 10f));
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += (System.DateTime.Now.Day % 10);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        // 奖励 above 99 writes more than one digit here and changes the code length.
        密码 += ((int)(奖励 / 10f));
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += (System.DateTime.Now.Hour % 10);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += ((int)(System.DateTime.Now.Minute / 10f));
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += ((int)(System.DateTime.Now.Day / 10f));
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += (System.DateTime.Now.Month % 10);
        密码 += UnityEngine.Random.Range(0, 9);
        密码 += (System.DateTime.Now.Minute % 10);
    }
}
