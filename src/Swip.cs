using UnityEngine;

/// <summary>
/// One touch from press to release, in world positions.
/// </summary>
public class Swip
{
	public Touchable touchable;
	public Vector3 touchedPosition;
	public Vector3 previousPosition;
	public Vector3 lastPosition;
	/// <summary>
	/// Where the touched object stood (local position) when the touch began.
	/// </summary>
	public Vector3 localTouchedPosition;

	public Swip(Touchable touchable, Vector3 position)
	{
		this.touchable = touchable;
		touchedPosition = previousPosition = lastPosition = position;
		localTouchedPosition = touchable.transform.localPosition;
	}

	public void MoveTo(Vector3 position)
	{
		previousPosition = lastPosition;
		lastPosition = position;
	}

	public float Magnitude()
	{
		return (lastPosition - touchedPosition).magnitude;
	}

	public Vector3 SwipNormalized()
	{
		return (lastPosition - touchedPosition).normalized;
	}

	public Vector3 SwipDirNormalizedFromPrevious()
	{
		return AxisDir(lastPosition - previousPosition);
	}

	public Vector3 SwipDirNormalizedFromBegin()
	{
		return AxisDir(lastPosition - touchedPosition);
	}

	/// <summary>
	/// The main direction of a move as a unit vector along x or y, e.g. (3, -5) gives down.
	/// </summary>
	static Vector3 AxisDir(Vector3 d)
	{
		if (Mathf.Abs(d.x) >= Mathf.Abs(d.y))
		{
			return d.x > 0 ? Vector3.right : Vector3.left;
		}
		return d.y > 0 ? Vector3.up : Vector3.down;
	}
}
