/*
 * Fills the attached LineRenderer with a closed circle of the given radius in local space,
 * computed once at start.
 */
using UnityEngine;

public class Circle : MonoBehaviour {

	public int segments;
	public float radius;

	private LineRenderer line;
	

	void Start () {
		
		line = gameObject.GetComponent<LineRenderer>();
		// The extra vertex repeats the first point so the loop closes.
		line.SetVertexCount(segments + 1);
		line.useWorldSpace = false;

		CreatePoints();
	}

	void CreatePoints () {

		float x;
		float y;
		float z = 0f;
		
		float angle = 0f;
		
		for (int i = 0; i < (segments + 1); i++)
		{
			// Sine for x and cosine for y start at the top and go clockwise; segments 4 gives top,
			// right, bottom, left, top.
			x = Mathf.Sin(Mathf.Deg2Rad * angle);
			y = Mathf.Cos (Mathf.Deg2Rad * angle);
			
			line.SetPosition(i, new Vector3(x,y,z) * radius );
			angle += (360f / segments);
		}

	}

}
