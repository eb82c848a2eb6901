/*
 * Keeps the tile-puzzle grid: each TileCell stores its address, its centre position, walls on any
 * of its four sides, and at most one main unit. TileLevel builds the cells from the Units in the
 * scene, with stones and partitions turned into walls, and answers the hero's questions on
 * movement. Addresses and positions convert through RiddlerSage.step and halfStep, so address (1,
 * 0) sits at (96, 32). Clear or ReadScene must run before any cell lookup.
 */
using UnityEngine;
using System;

[Serializable]
public class TileCell 
{
    public bool isPartitionLeft = false;
    public bool isPartitionRight = false;
    public bool isPartitionUp = false;
    public bool isPartitionDown = false;
    public Unit mainUnit;
    public Vector3 address;
    public Vector3 localPosition;

    public TileCell(Vector3 address)
    {
        this.address = address;
        this.localPosition = TileLevel.GetLocalPosition(address, 0f);
        mainUnit = null;
        this.isPartitionLeft = false;
        this.isPartitionRight = false;
        this.isPartitionUp = false;
        this.isPartitionDown = false;
    }

    /// <summary>
    /// Only the exact axis unit vectors are checked; any other vector is never blocked by walls.
    /// </summary>
    internal bool IsBlockingOut (Vector3 by) {
        if (by == Vector3.left && this.isPartitionLeft) {
            return true;
        }
        if (by == Vector3.right && this.isPartitionRight) {
            return true;
        }
        if (by == Vector3.up && this.isPartitionUp) {
            return true;
        }
        if (by == Vector3.down && this.isPartitionDown) {
            return true;
        }
        return false;
    }

    internal void PartitionFull ()
    {
        this.isPartitionDown = true;
        this.isPartitionUp = true;
        this.isPartitionLeft = true;
        this.isPartitionRight = true;
    }

    internal string Log ()
    {
        return "address: " + address + " isPartitionDown: " + this.isPartitionDown + " isPartitionUp: " + this.isPartitionUp + " isPartitionLeft: " + this.isPartitionLeft + " isPartitionRight: " + this.isPartitionRight;
    }

    /// <summary>
    /// Returns null when the neighbour lies outside the grid.
    /// </summary>
    internal TileCell GetNearBy (RiddlerSage s, Vector3 by)
    {
        return s.tileLevel.Cell (this.address + by);
    }

    internal bool HasMain (Unit.Type type)
    {
        return this.mainUnit != null && this.mainUnit.type == type;
    }

    /// <summary>
    /// Destroys the main unit's GameObject and leaves the cell empty.
    /// </summary>
    internal void Kill ()
    {
        Go.DestroyGameObject(this.mainUnit.gameObject);
        this.mainUnit = null;
    }
}

public class TileLevel 
{
    TileCell[,] cells;

    /// <summary>
    /// The sizes become the highest valid indexes: 64 gives 0 to 63.
    /// </summary>
    public TileLevel(int maxX, int maxY) {
        this.maxX = maxX - 1;
        this.maxY = maxY - 1;
    }

    public void Clear() {
        cells = new TileCell[maxX + 1, maxY + 1];
        for (int x = 0; x <= maxX; x++) {
            for (int y = 0; y <= maxY; y++) {
                cells[x, y] = new TileCell(new Vector3(x, y));
            }
        }
    }

    public void ReadScene() {
        Clear();
        Unit[] units = UnityEngine.Object.FindObjectsOfType(typeof(Unit)) as Unit[];
        foreach (Unit u in units) {
            AddUnit(u);
        }        
    }

    /// <summary>
    /// The unit's cell comes from its local position, which has to lie near a tile centre to land
    /// in the intended cell.
    /// </summary>
    void AddUnit(Unit unit) {
        TileCell newCell = GetCell(unit.transform.localPosition);
        unit.cell = newCell;
        SetMainUnit(newCell, unit);
    }

    internal static Vector3 GetLocalPosition (TileCell newCell, GameObject gameObject)
    {
        return GetLocalPosition(newCell.address, gameObject.transform.localPosition.z);
    }

    public static Vector3 GetLocalPosition (Vector3 address, float z)
    {
        float x = address.x * RiddlerSage.step + RiddlerSage.halfStep;
        float y = address.y * RiddlerSage.step + RiddlerSage.halfStep;
        return new Vector3(x, y, z);
    }

    public static Vector3 GetLocalPosition (Unit unit)
    {
        return GetLocalPosition(unit.cell.address, unit.transform.localPosition.z);
    }

    public void SetMainUnit(TileCell cell, Unit unit) {
        // Extra-time units get their cell in AddUnit but have no effect on the grid.
        if (unit.type == Unit.Type.ExtraTime)
        {
            return;
        }

        if (unit.type == Unit.Type.Partition) {
            SetPartition(cell, unit as Partition);
        }

        // A stone or partition does not become mainUnit; a stone walls its cell on all four sides,
        // and the facing sides of the neighbours too.
        if (unit.type == Unit.Type.Stone) {
            SetStone(cell);
        } else if (unit.type != Unit.Type.Partition) {
            cell.mainUnit = unit;                    
        }
	}

	/// <summary>
	/// A horizontal partition sits on a border between rows: at (32, 64), the cell above at (0, 1)
	/// gets a bottom wall and the cell below at (0, 0) gets a top wall. Vertical partitions do the
	/// same for the cells to their left and right.
	/// </summary>
	void SetPartition(TileCell cell, Partition partition) {
        if (partition.dir == Go.HorizontalVertical.Horizontal) {
            TileCell top = this.GetCell(partition.transform.localPosition + new Vector3(0, RiddlerSage.halfStep, 0));	
            top.isPartitionDown = true;
            TileCell dn = this.GetCell(partition.transform.localPosition + new Vector3(0, -RiddlerSage.halfStep, 0));
            dn.isPartitionUp = true;
        }
        else
        {
            TileCell left = this.GetCell(partition.transform.localPosition + new Vector3(-RiddlerSage.halfStep, 0, 0));	
            left.isPartitionRight = true;
            TileCell right = this.GetCell(partition.transform.localPosition + new Vector3(RiddlerSage.halfStep, 0, 0));	
            right.isPartitionLeft = true;
        }
	}
	
	void SetStone(TileCell cell) {
		cell.PartitionFull();
		// Neighbours off the grid come back null and are skipped.
		TileCell next = Cell(cell.address + Vector3.left);
		if (next != null) {
			next.isPartitionRight = true;
		}
		next = Cell(cell.address + Vector3.right);
		if (next != null) {
			next.isPartitionLeft = true;
		}
		next = Cell(cell.address + Vector3.up);
		if (next != null) {
			next.isPartitionDown = true;
		}
		next = Cell(cell.address + Vector3.down);
		if (next != null) {
			next.isPartitionUp = true;
		}
	}

    /// <summary>
    /// Out-of-bounds addresses give null. Fractional addresses are truncated by the int casts.
    /// </summary>
    public TileCell Cell(Vector3 address) {
        if (IsOutOfBounds(address)) {
            return null;
        }
        return cells[(int)address.x, (int)address.y];
    }

    public TileCell GetCell(Vector3 position) {
		return this.Cell(TileLevel.GetAddress(position));
	}

    /// <summary>
    /// The inverse of GetLocalPosition: (96, 32) gives ((96 - 32) / 64, (32 - 32) / 64), which is
    /// (1, 0).
    /// </summary>
    public static Vector2 GetAddress(Vector3 v)
    {
        return new Vector2((v.x - RiddlerSage.halfStep) / RiddlerSage.step, (v.y - RiddlerSage.halfStep) / RiddlerSage.step);
	}

    public Unit MainUnit(Vector2 address) {
        TileCell cell = Cell(address);
        return (cell == null) ? null : cell.mainUnit;
    }

    /// <summary>
    /// The way is open only if the start cell has no wall on that side and the target lies inside
    /// the grid.
    /// </summary>
    internal bool isOpenWay(TileCell from, Vector3 by) {
        Vector3 newAddress = from.address + by;
        if (from.IsBlockingOut(by)) {
            return false;
        }
        if (IsOutOfBounds(newAddress)) {
            return false;
        }
        return true;
    }

	/// <summary>
	/// Updates the unit's cell and the target's mainUnit at once, while the GameObject slides there
	/// over 0.1 seconds; the old cell's mainUnit is not cleared.
	/// </summary>
	public static void MoveUnitTo(Unit u, TileCell dest) {
        u.cell = dest;
        dest.mainUnit = u;
        Fxy.MoveTo(u.gameObject , TileLevel.GetLocalPosition(dest, u.gameObject), 0.1f);
	}

    /// <summary>
    /// A box ahead can be pushed only if the way past it is open and no second box sits behind it,
    /// while water behind it is allowed. Because isOpenWay has checked the bounds, neither Cell
    /// call here returns null. Stone cells are walled on all sides, so they are never entered.
    /// </summary>
    internal bool HeroCanMoveBy(TileCell fromCell, Vector3 by) {
        Vector3 newAddress = fromCell.address + by;
        if (!isOpenWay(fromCell, by)) {
            return false;
        }
        TileCell newCell = Cell(newAddress);
        if (newCell.HasMain(Unit.Type.Box)) {
            if (!isOpenWay(newCell, by)) {
                return false;
            }
            TileCell blocking = Cell(newCell.address + by);
            if (blocking.HasMain(Unit.Type.Box)) {
				return false;
			} else {
				return true;
			}
        } else {
            return true;
        }
    }

    private bool IsOutOfBounds(Vector3 newAddress)
    {
        return newAddress.x < 0 || newAddress.x > maxX || newAddress.y < 0 || newAddress.y > maxY;
    }

    public int maxX;
    public int maxY;
}
