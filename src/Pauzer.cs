using UnityEngine;

/// <summary>
/// Only holds a prefab reference and has no behaviour of its own.
/// </summary>
public class Pauzer : MonoBehaviour {
	
	public GameObject prefab;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
