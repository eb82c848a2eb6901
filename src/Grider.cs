/*
 * Snaps a component's local x and y to multiples of size, keeping z.
 */
using UnityEngine;

public class Grider {

	public static float size = 60f;

	public static Vector3 AlignedPosition (Component c) {

		Vector3 position = c.gameObject.transform.localPosition;

		// Casting truncates toward zero: x 130 gives 120, x -70 gives -60.
		int x = (int)( ( (int) (position.x/size) ) * size ) ; 
		int y = (int)( ( (int) (position.y/size) ) * size );

		return new Vector3(x, y, position.z);

	}

}
