/*
 * Pauses and leaves a level with the Escape key. The first press sets the time scale to 0 and
 * marks the level paused; a second press restores time scale 1 and loads the levelsEntrances
 * scene.
 */
using UnityEngine;

public class Level : MonoBehaviour {

	public enum State {
		playing, 
		paused
	};	

	State state;
	
	GameObject pauseScreenGo;

	// Use this for initialization
	void Start () {
		state = State.playing;
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
            OnEscapeKeyDown();
            return;
		}
    } 
	
	internal void OnEscapeKeyDown ()
	{
		if (state == State.paused) {
			// The time scale must be reset before loading, because it is global and survives a
			// scene change.
			Time.timeScale = 1;
			Application.LoadLevel("levelsEntrances");
			return;
		} 
		if (state == State.playing) {
			Time.timeScale = 0;
			state = State.paused;
			return;
		} 
	}

	public void ShowPauseToResume ()
	{
		pauseScreenGo = Go.InstantiateFromPrefab (App.app.sage.sageSkin.pauseScreen, "MainCamera");
	}

	/// <summary>
	/// Restores normal time speed and play after removing the pause screen.
	/// </summary>
	public void HidePauseScreen() {
		Go.DestroyGameObject(pauseScreenGo);
		Time.timeScale = 1;
		state = State.playing;
	}
}
