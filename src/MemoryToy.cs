using UnityEngine;

public class MemoryToy : MonoBehaviour {

	public string pictureName;
	public EmittedGo emittedGo;
	static MemorySage memorySage;
	public int openedCount;

	// Use this for initialization
	void Start () {
		this.emittedGo = GetComponent(typeof(EmittedGo)) as EmittedGo;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Toys are pooled and reused, so the mismatch count must reset for each round.
	/// </summary>
	internal void Clear ()
	{
		openedCount = 0;
	}
}
