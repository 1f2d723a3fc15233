using UnityEngine;

/// <summary>
/// Destroys its object 1.4 s after Start. Used for one-shot effects.
/// </summary>
public class DestroyTimer : MonoBehaviour
{
    public float startTime;
    void Start()
    {
        startTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time - startTime > 1.4f)
        {
            Destroy(this.gameObject);
        }
    }
}
