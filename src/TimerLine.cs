/*
 * Scales the object along x or y by the app timer's currentRatio, so a full timer keeps the
 * original size and an empty one collapses it. The starting scale is captured in Start.
 */
using UnityEngine;

public class TimerLine : MonoBehaviour
{
    public bool horizontal;

    private Vector3 initialLocalScale;
    private int frameCount;

    private void Awake()
    {


    }

    void Start()
    {
        initialLocalScale = transform.localScale;
    }

    void Update()
    {
        // Skips every 20th frame, the first included, and rescales on all the others.
        if (frameCount++ % 20 == 0) return;

        float currentRatio = App.app.timer.currentRatio();
        if (horizontal)
        {
            gameObject.transform.localScale = new Vector3(initialLocalScale.x * currentRatio, initialLocalScale.y, initialLocalScale.z);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(initialLocalScale.x, initialLocalScale.y * currentRatio, initialLocalScale.z);
        }
    }
}
