using UnityEngine;

/// <summary>
/// Has no fields or logic of its own.
/// </summary>
public class LevelEntrance : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
