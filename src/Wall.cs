using UnityEngine;


/// <summary>
/// HungryBallHero checks for this component to tell walls from other colliders.
/// </summary>
public class Wall : MonoBehaviour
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
