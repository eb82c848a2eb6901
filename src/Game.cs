/*
 * Scene-level controller that forwards touch releases to App.app when an App exists. Without one,
 * it handles two scene-loading tap events itself. Game.i finds the instance lazily and caches it
 * in a static field.
 */
using UnityEngine;
public class Game : MonoBehaviour {

	static Game game;
	
	public enum State {
		GameWaitToStart,
		GameInProgress,
		GamePaused, 
		GameFailed, 
		GameSuccesful,
		GameFxTransition,
		GameLevelSplashScreenShowing,
		All}	;
	public State state;

	public static void PlayOneShot(AudioClip ac) {
		Camera.main.audio.PlayOneShot(ac);
	}

    public void OnTouchUp(Touchable touchable)
    {
        // When an App exists it owns all touch handling, and nothing below runs.
        if (App.app)
        {
            App.app.OnTouchUp(touchable);
            return;
        }
        App.PlayOneShot(touchable.tapAudioClip);

        if (touchable.IsTapEvent("showLevelsEntrances"))
        {
            Application.LoadLevel("levelsEntrances");
            return;
        }
        if (touchable.IsTapEvent("startLevel"))
        {
            Application.LoadLevel(touchable.tapEventV1);
            return;
        }

        Debug.Log("brak obslugi: " + touchable.tapEvent);
    }

	/// <summary>
	/// Looks on the object named app first, then on the main camera. A null result is not cached,
	/// so later calls search again.
	/// </summary>
	public static Game i ()
	{
        if (game == null)
        {
            GameObject go = GameObject.Find("app");
            if (go != null)
            {
                game = go.GetComponent<Game>();
            }
            else {
                game = Camera.main.GetComponent<Game>();
            }
        }
		return game;
	}	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
