/*
 * Drives a ball that a swipe sends off at 700 units in the swipe's direction and that stops on
 * hitting a Wall. While the ball moves, the swipe magnitude on its Touchable is capped at 15;
 * stopping sets the cap to 0. IsSafeForHero tests whether a point is far enough from the ball or
 * from its path.
 */
using UnityEngine;

public class HungryBallHero : MonoBehaviour,ITouchReceiver {

	public Touchable touchable;
	Vector3 currentDir;
	Tweeny tweeny;
	public bool isMoving;
	Vector3 fordeDir;

	public AudioClip OnStickIn; 
	public AudioClip OnStickOut;
	public AudioClip OnSwip;

	void Start () {
		touchable = GetComponent(typeof(Touchable)) as Touchable;
	}

	void Update () {
	}

	/// <summary>
	/// A still ball needs the point at least 120 units away. A moving ball needs it at least 60
	/// units from the line through the ball along its velocity, which is extended 5000 times the
	/// velocity.
	/// </summary>
	public bool IsSafeForHero(Vector3 p) {
		float minDistanceToLine = 60f ;
		float minDistanceIfNotMoving = minDistanceToLine * 2;
		if (!isMoving) {
			return (p - transform.localPosition ).magnitude >= minDistanceIfNotMoving;
		}
		Vector3 end = transform.localPosition + rigidbody.velocity * 5000;
		
		return (Go.DistancePointLine(p, transform.localPosition, end) 
						>= minDistanceToLine);
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		
		Wall collWall = collision.collider.GetComponent(typeof(Wall)) as Wall;
		if (collWall != null)
		{ 
			App.app.audio.PlayOneShot(OnStickIn); 
			StopHero();
		} else {
			App.app.audio.PlayOneShot(App.app.lms.sounds.correctAnswer);
		}
		
	}
	
	public void StopHero ()
	{
		rigidbody.velocity = Vector3.zero;
		isMoving = false;
		
		if (touchable != null) {
			touchable.maxSwipMagnitude = 0;
		}
	}


    public static void StopForces(Rigidbody rig) {
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
    }

	public void SwipBy(Touchable touchable) {
		if (App.app.state != App.State.GameInProgress) return;
		App.app.audio.PlayOneShot(App.app.lms.sounds.click);
		
		rigidbody.velocity = touchable.swip.SwipNormalized() * 700;
		isMoving = true;
		
		touchable.maxSwipMagnitude = 15;
	}

	public void TouchUpdate(Touchable touchable) {
	
	}
	
	public void OnTouchUp(Touchable touchable) {
		
	}
}
