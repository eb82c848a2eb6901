/*
 * A trigger that turns a quarter turn and plays a sound whenever a collider carrying ColliderData
 * enters, switching its MazeTurner data when that is set. SetTurnerData chooses the horizontal or
 * vertical scale.
 */
using UnityEngine;

public class Turner : MonoBehaviour {

	public Vector3 hScale;
	public Vector3 vScale;
	public MazeTurner turnerData;
	public AudioClip turnerSound;

    public void SetTurnerData(MazeTurner turnerData)
    {
		this.turnerData = turnerData;
		if (turnerData.isHorizontal) {
			transform.localScale = hScale;
		} else {
			transform.localScale = vScale;
		} 
	}

	public void OnTriggerEnter2D(Collider2D other) {
		ColliderData cd = other.GetComponent<ColliderData>();
        if (cd != null)
        {
			transform.Rotate(0, 0 , 90);
			App.PlayOneShot(turnerSound);

			if (turnerData != null) {
				turnerData.Switch ();
			}
		} 
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
