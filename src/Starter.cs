/*
 * Base hook for per-level setup in maze games. Sages call OnLevelStarted with the new grid and
 * PrelevelSprites to fill the info screen, and a plain Starter contributes nothing to either.
 */
using System.Collections.Generic;
using UnityEngine;

public class Starter : MonoBehaviour {
	public string info;
	public string prelevelParentName;
	public virtual void OnLevelStarted (MazeGrid grid)
	{
		
	}
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public virtual IList<GameObject> PrelevelSprites()
	{
		return new List<GameObject>();
	}
}
