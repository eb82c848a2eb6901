using UnityEngine;

public class LevelsEntrancesScene : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Escape on the entrances menu always loads the scene "Maze3Main".
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel("Maze3Main");
			return;
		} 
	}
}
