/*
 * Every frame, picks 0 when a flagged state (paused or failed) is current, otherwise 20000, and
 * passes it to Go.SetZ.
 */
using UnityEngine;


public class AppStateIconSwitcher : MonoBehaviour {


	public bool onGameFailed;
	public bool onGamePaused;


	void Start () {


	}
	

	void Update () {
	
		if( onGamePaused && App.app.state == App.State.GamePaused ||
		    onGameFailed && App.app.state == App.State.GameFailed   )
		{
			Go.SetZ(gameObject, 0);

		} else {

			Go.SetZ(gameObject, 20000);
		}

	}
}
