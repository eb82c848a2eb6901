using UnityEngine;

/// <summary>
/// Start and Update are empty, so subclasses inherit no behaviour from it.
/// </summary>
public class U : MonoBehaviour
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
