/*
 * Static helpers for placing items in a row and for testing the direction and closeness of
 * vectors.
 */
using UnityEngine;

public class VectorUtil {

	public static float GetXForCentralAlignment(int i, int count, float gap) {
		// Centers the row on zero: count 3 and gap 10 give -10, 0 and 10 for i 0 to 2.
		return  ( i - count/2f + 0.5f )* gap;
	}
	
	public static float GetXForLeftAlignment(int i, int count, float gap) {
		return  ( i - count/2f + 0.5f )* gap;
	}
	
	
	public static bool IsVertical(Vector3 dir) {
		return dir ==  Vector3.up || dir ==  Vector3.down;
	}
	
	public static bool IsHorizontal(Vector3 dir) {
		return  dir ==  Vector3.left || dir ==  Vector3.right;
	}
	
	/// <summary>
	/// Checks only x and y, each strictly below distance; z is ignored.
	/// </summary>
	public static bool IsNearby(Vector3 p1, Vector3 p2, float distance) {
		return ( Mathf.Abs(p2.x-p1.x) < distance && Mathf.Abs(p2.y-p1.y) < distance );
	}
}
