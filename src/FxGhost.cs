/*
 * Ghost effect on a timer. SetEnable(true) makes the object translucent and enables the component
 * for ghostTime seconds. SetEnable(false) restores full opacity and disables it. Update counts
 * down only while the game is in progress, flickers the alpha during the last pulseThreshold
 * seconds, and calls SetEnable(false) when time runs out.
 */
using UnityEngine;

public class FxGhost : MonoBehaviour
{
    public float ghostTime = 3;
    public float invisibleAlpha = 0.3f;
    private float timeAccelerator = 6f; // 6 stands for radiants/seconds, aka hz, aka fps
    public float scaleParamA = 1;
    public float pulseThreshold = 2;

    public float remainingTime;
    private float phase;

    public void SetEnable(bool isGhost)
    {
        // Disabling the component stops Update, so the countdown only runs while ghosting.
        enabled = isGhost;
        if (isGhost)
        {
			remainingTime = ghostTime; 
			Go.SetAlpha(gameObject, invisibleAlpha);
        }
        else
        {
			remainingTime = 0;
			Go.SetAlpha(gameObject, 1.0f);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (App.app.state != App.State.GameInProgress) return;

        remainingTime -= Time.deltaTime;
        if (remainingTime <= 0)
        {
            SetEnable(false);
            return;
        }

        if (remainingTime < pulseThreshold) 
        {
           phase += Time.deltaTime * timeAccelerator;
           // |cos| runs from 0 to 1, so alpha swings between 0.2 and 0.7 during the pulse.
           float flickerAlpha = Mathf.Abs(Mathf.Cos(phase)) * 0.5f + 0.2f;
           Go.SetAlpha(gameObject, flickerAlpha);
        }
    }
}
