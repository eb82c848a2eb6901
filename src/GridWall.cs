using UnityEngine;

/// <summary>
/// Inherits only U's empty Start and Update.
/// </summary>
public class GridWall : U {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
