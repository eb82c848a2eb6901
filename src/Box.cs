using UnityEngine;

/// <summary>
/// Holds a box's layout settings and references to the background and fill objects that BoxSkin
/// styles.
/// </summary>
public class Box : MonoBehaviour {

	public Vector3 defaultPosition;

	public Vector3 area;
	public Vector3 grid = new Vector3(5, 5, 1);
	public GameObject backgroundGo;
	public GameObject boxFillGo;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
