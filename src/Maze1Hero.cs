using UnityEngine;

public class Maze1Hero : MonoBehaviour {

    public void OnTriggerEnter2D(Collider2D other)
    {
        // Triggers are ignored unless a game is in progress.
        if(App.app.state != App.State.GameInProgress) return;
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
