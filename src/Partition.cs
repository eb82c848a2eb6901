/*
 * A Unit for a wall between two tiles, with dir telling whether the wall is horizontal or
 * vertical.
 */
using UnityEngine;

public class Partition : Unit
{
    public TileCell cellTop;
    public TileCell cellDown;
    public TileCell cellLeft;
    public TileCell cellRight;
    public Go.HorizontalVertical dir;

    void Start()
    {
    }

    void Update()
    {
    }

	public override void Validate ()
	{
		base.Validate ();
	}
}
