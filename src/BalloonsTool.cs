/*
 * Launches pooled sprites from an Emitter across the main camera's view. StartBalloons sends them
 * vertically. StartPlanes sends them sideways, alternating direction. Each throw parents the
 * object to the main camera, picks a random start just outside the view and a mirrored
 * destination, then hands off to AddRandomBoomFx. That method enlarges the object, attaches a
 * Tweeny move lasting 4 to 9 whole seconds, and gives its Touchable a random pop clip. The clip
 * list is built once, on first use, and shared by every later call.
 */
using System;
using UnityEngine;

public class BalloonsTool
{
	public static RandomList<AudioClip> balloonsFxs;

	internal static void StartBalloons(BalloonsParams bp, Vector3 dir, Emitter emitter)
	{
		for (int i = 0; i < bp.GetBalloonsCount(); i++)
		{
			ThrowBalloonsSprites(emitter.GetOneWithRandomSprite(), dir);
		}
	}

	internal static void StartPlanes(BalloonsParams bp, Emitter emitter)
	{
		for (int i = 0; i < bp.GetBalloonsCount(); i++)
		{
			// Even indices fly left and odd ones right, so with 5 balloons, three go left and two
			// go right.
			Vector3 dir = i % 2 == 0 ? Vector3.left : Vector3.right;
			ThrowPlanesSprites(emitter.GetOneWithRandomSprite(), dir);
		}
	}

	/*
 	* dir at right, at left
 	*/
	private static void ThrowPlanesSprites(EmittedGo balloon, Vector3 dir)
	{
		int direction = dir == Vector3.right ? 1 : -1;
		GameObject go = balloon.gameObject;

		// flip sprite
		if (dir == Vector3.right)
		{
			go.transform.rotation = Quaternion.Euler(0, 180, 0);
		}
		else
		{
			go.transform.rotation = Quaternion.Euler(0, 0, 0);
		}

		float width = CameraTool.OrthographicWidthSize();
		// The start lies in a 300-unit band just past one side and the end mirrors x. With width
		// 400, a right-moving plane starts between -700 and -400 and ends at the matching positive
		// x.
		float x = UnityEngine.Random.Range(-width - 300, -width) * direction;
		float y = UnityEngine.Random.Range(-280, 280);
		balloon.transform.parent = Camera.main.transform;
		go.transform.localPosition = new Vector3(x, y, 10);
		Vector3 destination = new Vector3(-x, y, go.transform.localPosition.z);
		AddRandomBoomFx(go, destination);
	}

	/*
	 * dir is up or down
	 */
	private static void ThrowBalloonsSprites(EmittedGo balloon, Vector3 dir)
	{
		int direction = dir == Vector3.up ? 1 : -1;
		GameObject go = balloon.gameObject;

		float width = CameraTool.OrthographicWidthSize();
		float x = UnityEngine.Random.Range(-width, width);
		// For up, the start is 512 to 1024 below centre and the end is y = 500. For down, the
		// signs flip. The x stays fixed, so the path is vertical.
		float y = UnityEngine.Random.Range(-512 * direction, -1024 * direction);
		balloon.transform.parent = Camera.main.transform;
		go.transform.localPosition = new Vector3(x, y, 10);

		float yDestination = 500 * direction;

		Vector3 destination = new Vector3(go.transform.localPosition.x, yDestination, go.transform.localPosition.z);
		AddRandomBoomFx(go, destination);
	}

	private static void AddRandomBoomFx(GameObject go, Vector3 destination)
	{
		float timeAnimation = UnityEngine.Random.Range(4, 10);
		// Multiplying builds on the scale GetOne just restored from the pooled object's original
		// scale, so sizes don't compound across reuses.
		go.transform.localScale *= UnityEngine.Random.Range(1f, 3f);
		Tweeny tween = Tweeny.AttachTween(go);
		tween.MoveToWithTime(destination, timeAnimation);

		// Built on the first throw from the app's balloon pop sounds, then reused by every later
		// call.
		if (balloonsFxs == null)
		{
			balloonsFxs = new RandomList<AudioClip>();
			balloonsFxs.AddFromList(App.app.lms.sounds.balloonsPopsFx);
		}
		// The emitted prefab is expected to carry a Touchable component.
		Touchable touchable = go.GetComponent(typeof(Touchable)) as Touchable;
		touchable.tapAudioClip = balloonsFxs.Random();
	}
}
