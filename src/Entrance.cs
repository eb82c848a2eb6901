using UnityEngine;

/// <summary>
/// Adds only kind, which is set in the Inspector. U contributes no behaviour.
/// </summary>
public class Entrance : U
{
	public string kind;

	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	}
}
