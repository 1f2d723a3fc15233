using UnityEngine;

public class xinshou : MonoBehaviour
{
    bool 已退出;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The flag stops later clicks from restarting the exit animation; only the first click
        // triggers it.
        if (Input.GetMouseButtonDown(0)&&!已退出)
        {
            this.gameObject.GetComponent<Animator>().Play("新手引导退",0,0);
            已退出 = true;
        }
    }
    /// <summary>
    /// Called by the exit animation when it ends to remove the overlay.
    /// </summary>
    public void 删()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
