/*
 * Chooses a random next step along one of four axes, keeping only directions whose box cast over
 * corridorSize hits nothing, and avoiding a straight reversal while another direction remains.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AutopilotRandom : Autopilot
{
	public static float corridorSize = 60;
	RandomList<Vector3> dirs;
	public Vector3 lastDir;
	
	void Start ()
	{
		dirs = new RandomList<Vector3>();
		PushToNext ();
	}
	
	private void AddToDirIfNotCollide (Vector3 dir)
	{
		RaycastHit2D[] hits = Physics2D.BoxCastAll (transform.position, transform.localScale, 0,
		                                       dir, corridorSize);
		
		if (hits.Length == 0) {
			dirs.Add (dir);
		} 
	}
	
	override public bool SetNextMove() {
		
		dirs.Clear ();
		
		AddToDirIfNotCollide (Vector3.left * corridorSize);
		AddToDirIfNotCollide (Vector3.right * corridorSize);
		AddToDirIfNotCollide (Vector3.up * corridorSize);
		AddToDirIfNotCollide (Vector3.down * corridorSize);
		
		if (dirs.Count () > 1) { // usun wstecznego
			dirs.ready.Remove (- lastDir);
		}
		
		dirs.Shuffle ();
		
		// With every direction blocked, lastDir becomes zero, so the new destination is the
		// current position.
		lastDir = dirs.Count () > 0 ? dirs.ready [0] : Vector3.zero;
		
		currentDestination = transform.localPosition + lastDir;
		
		return true;
	}

}
