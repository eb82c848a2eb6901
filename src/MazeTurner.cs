/*
 * Models a 2x2 block of maze cells: cell2 at bottom-left, cell1 above it, cell0 at top-right and
 * cell3 to its right. The block's inner walls form a bar across its centre, either horizontal or
 * vertical, and Switch flips that bar and rewrites the four cells' exits through SetWalls. The
 * first constructor reads existing exits to decide whether the block already holds such a bar. The
 * second forces an orientation. is2ForCross tests a cell for the same pattern before any turner
 * exists, and DotsStillOk repeats its outer-wall test on a built turner.
 */
using UnityEngine;

public class MazeTurner
{
		public MazeCell cell0;
		public MazeCell cell1;
		public MazeCell cell2;
		public MazeCell cell3;
		public Vector3 localPosition;

		public bool isHorizontal;
		public bool isTurner;

		public MazeTurner (MazeCell cell)
		{
			// Needs the cell to have right, up and right-up neighbours, so the cell must not be in
			// the last column or row.
			cell0 = cell.right.up;
			cell1 = cell.up;
			cell2 = cell;
			cell3 = cell.right;
			bool c0wd = !cell0.ExitDown;
			bool c0wl = !cell0.ExitLeft;
			bool c3wl = !cell3.ExitLeft;
			bool c1wd = !cell1.ExitDown;
			// A horizontal bar means walls under cell1 and cell0 and openings left of cell0 and
			// cell3; a vertical bar is the reverse. Any other mix leaves isTurner false.
			this.isHorizontal = c1wd && c0wd && !c0wl && !c3wl;
			bool isVert = !c1wd && !c0wd && c0wl && c3wl;
			this.isTurner = this.isHorizontal || isVert;
			this.localPosition = cell.cellPos () 
				+ new Vector3 (cell.grid.corridorSize / 2, cell.grid.corridorSize / 2 , 0);
		}

		public MazeTurner (MazeCell cell, bool isHorizontal)
		{
			cell0 = cell.right.up;
			cell1 = cell.up;
			cell2 = cell;
			cell3 = cell.right;
			this.isHorizontal = isHorizontal;
			isTurner = true;
			this.localPosition = cell.cellPos () 
				+ new Vector3 (cell.grid.corridorSize / 2, cell.grid.corridorSize / 2 , 0);
			// The two flips leave isHorizontal as passed, and the last SetWalls writes walls for
			// that orientation.
			Switch ();
			Switch ();
		}

		public string ToInfo() {
			if(isHorizontal)
				return cell2+" horizontal ";
			else
				return cell2+" vertical ";
		}

		/// <summary>
		/// Walls on one axis are closed where the other is opened, and each isTurner flag is true
		/// exactly where a wall now stands. When horizontal, the up/down links between the rows
		/// close and the left/right links open.
		/// </summary>
		public void SetWalls (){
			cell0.ExitDown = IsVertical();
			cell0.isTurnerDown = !IsVertical();
			cell1.ExitDown = IsVertical();
			cell1.isTurnerDown = !IsVertical();
			cell2.ExitUp = IsVertical();
			cell2.isTurnerUp = !IsVertical();
			cell3.ExitUp = IsVertical();
			cell3.isTurnerUp = !IsVertical();
			
			cell1.ExitRight = isHorizontal;
			cell1.isTurnerRight = !isHorizontal;
			cell2.ExitRight = isHorizontal;
			cell2.isTurnerRight = !isHorizontal;
			
			cell0.ExitLeft = isHorizontal;
			cell0.isTurnerLeft = !isHorizontal;
			cell3.ExitLeft = isHorizontal;
			cell3.isTurnerLeft = !isHorizontal;
		}

		public static bool is2ForCross(MazeCell cell) {
			
			// Rejects blocks that would run off the grid and the four blocks at the grid's
			// corners, such as (0,0) and (Cols-2,Rows-2).
			if( cell.Location.x >= cell.grid.Cols - 1 || cell.Location.y >= cell.grid.Rows - 1 )
				return false;

			if (cell.Location.x == 0 ) {
				if (cell.Location.y == 0)
					return false;
			}
			if (cell.Location.x == 0 ) {
				if (cell.Location.y == cell.grid.Rows - 2)
					return false;
			}
			if (cell.Location.y == 0) {
				if (cell.Location.x == cell.grid.Cols - 2)
					return false;
			}
			if (cell.Location.x == cell.grid.Cols - 2) {
				if (cell.Location.y == cell.grid.Rows - 2)
					return false;
			}

			MazeCell cell0 = cell.right.up;
			MazeCell cell1 = cell.up;
			MazeCell cell2 = cell;
			MazeCell cell3 = cell.right;

			bool c0wd = !cell0.ExitDown;
			bool c0wl = !cell0.ExitLeft;
			bool c3wl = !cell3.ExitLeft;
			bool c1wd = !cell1.ExitDown;
			
			bool isH = c1wd && c0wd && !c0wl && !c3wl;
			bool isV = !c1wd && !c0wd && c0wl && c3wl;

			
			// Each outer side must touch a wall, either along the block's own edge or on the wall
			// leaving that side's midpoint outward; null checks cover neighbours past the border.
			bool wallUp = cell0.IsWallUp() || cell1.IsWallUp() || (cell0.up!=null && cell0.up.IsWallLeft());
			bool wallDown = cell2.IsWallDown() || cell3.IsWallDown() || ( cell3.down!=null && cell3.down.IsWallLeft() );
			bool wallRight = cell0.IsWallRight() || cell3.IsWallRight() || (cell0.right!=null && cell0.right.IsWallDown());
			bool wallLeft = cell1.IsWallLeft() || cell2.IsWallLeft() || (cell1.left!=null && cell1.left.IsWallDown());
			bool dotsOk = wallUp && wallDown && wallLeft && wallRight;

			if(!dotsOk) {
				isH = false;
				isV = false;
			}

			return isH || isV;
		}

		/// <summary>
		/// Same four-side test as is2ForCross, applied to the stored cells.
		/// </summary>
		public bool DotsStillOk () {

			bool wallUp = cell0.IsWallUp() || cell1.IsWallUp() || (cell0.up!=null && cell0.up.IsWallLeft());
			bool wallDown = cell2.IsWallDown() || cell3.IsWallDown() || ( cell3.down!=null && cell3.down.IsWallLeft() );
			bool wallRight = cell0.IsWallRight() || cell3.IsWallRight() || (cell0.right!=null && cell0.right.IsWallDown());
			bool wallLeft = cell1.IsWallLeft() || cell2.IsWallLeft() || (cell1.left!=null && cell1.left.IsWallDown());
			return wallUp && wallDown && wallLeft && wallRight;
		}

		public bool IsVertical()
		{
			return !this.isHorizontal;
		}

		public void Switch ()
		{
			this.isHorizontal = !this.isHorizontal;
			SetWalls ();
		}

}
