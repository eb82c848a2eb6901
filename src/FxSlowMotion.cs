/*
 * Timed fly-to effect. Go stores a target, starts the countdown, switches the app into
 * GameFxTransition and plays a sound. Update then eases the object toward the target while
 * spinning it. When fxTime has passed, Update restores GameInProgress and deactivates the object.
 */
using UnityEngine;

public class FxSlowMotion : MonoBehaviour
{
    public float fxTime;
    public float currentTime;
	public Vector3 destination;
    private float elapsedTime;
	public AudioClip audioClip;
 
	public void Go(Vector3 destination)
	{
		this.destination = destination;
		currentTime = fxTime;
		App.app.state = App.State.GameFxTransition;
		App.PlayOneShot(audioClip);
	}

    private Vector3 scale;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
	void Update()
	{				
		if (App.app.state != App.State.GameFxTransition) return;

		if (currentTime <= 0) return;

		currentTime -= Time.deltaTime;
		elapsedTime += Time.deltaTime;

        if (currentTime <= 0)
		{
			currentTime = 0;
			App.app.state = App.State.GameInProgress;
            gameObject.SetActive(false);
		}
		else
		{
			// Moves the share deltaTime / (time left + deltaTime) of the remaining gap, so steps
			// grow as time runs out.
			float f = Time.deltaTime / (currentTime + Time.deltaTime);			
			transform.position = transform.position + ((destination - transform.position) * f);
			f = elapsedTime / fxTime;
			transform.rotation = Quaternion.Euler(0, 0, f * Mathf.PI * 360);
		}
    }
}
