/*
 * Pairs one toy sprite with the local position where it is drawn.
 */
using UnityEngine;

public class ToyData
{
	public Vector3 localPosition;
	public Sprite toy;

	public ToyData(Vector3 localPosition, Sprite toy)
	{
		this.localPosition = localPosition;
		this.toy = toy;
	}
}
