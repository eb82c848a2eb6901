/*
 * Builds the maze for the current level: levels 0 to 8 each get a hand-made layout, and any other
 * level gets a random one. Each builder assigns a fresh MazeGrid to the sage, then knocks down
 * walls, registers candidate turner cells and drops cells from the free list, all by cell index.
 * Cells are numbered row by row, and the cell above index i is i plus the column count, which is
 * the first constructor argument. The helpers act on whatever grid the sage holds, so the grid
 * must be assigned before they run.
 */
using System.Collections.Generic;
using UnityEngine;


public  class LevelTool {

	
	/// <summary>
	/// Levels 0 and 3 share the A1 layout and differ only in which turners it adds.
	/// </summary>
	public static void  PrepareLevel() {
		if (App.app.sage.currentLevel==8)
			PrepareLevelSquare();
		else 		if (App.app.sage.currentLevel==7)
			PrepareLevelGrzebien();
		else 		if (App.app.sage.currentLevel==6)
			PrepareLevelFlat();
		else		if (App.app.sage.currentLevel==5)
			PrepareLevelCross1();
		else if (App.app.sage.currentLevel==4)
			PrepareLevelA2();
		else if (App.app.sage.currentLevel==3)
			PrepareLevelA1(2);
		else	if (App.app.sage.currentLevel==2)
			PrepareLevelA4();
		else	if (App.app.sage.currentLevel==1)
			PrepareLevelA3();
		else	if (App.app.sage.currentLevel==0)
			PrepareLevelA1(1);
		else
			LevelRandom.PrepareRandomLevel();
			}
	
	
	private static void  PrepareLevelSquare() {
		
		
		Maze2Sage sage = App.app.sage as Maze2Sage;
		// 11 columns by 9 rows, so the cells run from 0 to 98 and each row starts at a multiple of
		// 11.
		sage.grid=new MazeGrid(11,9,sage.mazeSkin.mazeParams.corridorSize,sage.mazeSkin.mazeParams.wallSize);
		AddVerticalTurners(new int[]{22,55,31,64,25,28,58,61});

		AddHorizontalTurners(new int[]{1,8,78,85});
		
		// Opens the whole bottom row, 0 to 10; the call with 88 opens the whole top row.
		CrushHorizontalN(0,10);
		CrushHorizontalN(88,10);
		
		// Columns 0 to 2 and 8 to 10 open from bottom to top: 8 up walls each, for column 0 at
		// cells 0, 11, ..., 77.
		CrushVerticalN(0,8);
		CrushVerticalN(1,8);
		CrushVerticalN(2,8);
		CrushVerticalN(8,8);
		CrushVerticalN(9,8);
		CrushVerticalN(10,8);
		
		CrushVerticalN(14,6);
		CrushVerticalN(18,6);
		CrushVerticalN(27,4);
		
		CrushVerticalN(5,1);
		CrushVerticalN(82,1);
		
		CrushHorizontalN(14,4);
		CrushHorizontalN(46,6);
		CrushHorizontalN(80,4);

		// Adding the left wall to one right wall joins cells 26, 27 and 28.
		CrushHorizontalNWithLeft(27,1);
		CrushHorizontalNWithLeft(71,1);
		
	
	}
	private static void  PrepareLevelGrzebien() {
		
		
		Maze2Sage sage = App.app.sage as Maze2Sage;
		// 10 columns by 8 rows; rows start at multiples of 10.
		sage.grid=new MazeGrid(10,8,sage.mazeSkin.mazeParams.corridorSize,sage.mazeSkin.mazeParams.wallSize);
		
		AddVerticalTurners(new int[]{14,54});
		AddHorizontalTurners(new int[]{32,36});

		CrushHorizontalN(0,9);
		CrushHorizontalN(10,9);
		CrushHorizontalN(60,9);
		CrushHorizontalN(70,9);
		
		// Cells 20 and 50 sit in column 0, so their left wall lies on the grid's outer edge.
		CrushHorizontalNWithLeft(20,3);
		CrushHorizontalNWithLeft(50,3);

		CrushHorizontalN(56,3);
		CrushHorizontalN(26,3);

		CrushVerticalN(0,1);	
		CrushVerticalN(9,1);	
		CrushVerticalN(39,1);	
		CrushVerticalN(60,1);	
		CrushVerticalN(69,1);	

		CrushVerticalN(30,1);	
		CrushVerticalN(24,1);	
		CrushVerticalN(54,1);	
		CrushVerticalN(55,1);	
		CrushVerticalN(45,1);	
		CrushVerticalN(44,1);	
		CrushVerticalN(25,1);	
		
		
		CrushHorizontalN(37,2);
		CrushHorizontalN(47,2);
		
		CrushHorizontalN(30,2);
		CrushHorizontalN(40,2);

		CrushHorizontalN(43,1);
		CrushHorizontalN(33,1);
		CrushHorizontalN(35,1);
		CrushHorizontalN(45,1);

		// These are the cells of the four corridors opened in rows 2 and 5 (20..23, 26..29,
		// 50..53, 56..59).
		RemoveFromFrees(new int[]{20,21,22,23,26,27,28,29,50,51,52,53,56,57,58,59});
		
	}
	private static void  PrepareLevelFlat() {
		
		
		Maze2Sage sage = App.app.sage as Maze2Sage;
		sage.grid=new MazeGrid(11,4,sage.mazeSkin.mazeParams.corridorSize,sage.mazeSkin.mazeParams.wallSize);

		// Turners go on every third index from 0 to 12 and from 19 to 31.
		AddHorizontalTurners(new int[]{0,3,6,9,12,
										   19,22,25,28,31});
	
		CrushHorizontalN(0,10);
		CrushHorizontalN(11,10);
		CrushHorizontalN(22,10);
		CrushHorizontalN(33,10);
	}
	private static void  PrepareLevelCross1() {
		
		
		Maze2Sage sage = App.app.sage as Maze2Sage;
		sage.grid=new MazeGrid(11,9,sage.mazeSkin.mazeParams.corridorSize,sage.mazeSkin.mazeParams.wallSize);
		
		AddHorizontalTurners(new int[]{14,17});
		AddVerticalTurners(new int[]{69,72,46,51});
		


		
		CrushHorizontalN(3,4);
		CrushHorizontalN(14,4);
		CrushHorizontalN(80,4);
		CrushHorizontalN(91,4);
		

		
		
		CrushHorizontalN(25,4);
		
		CrushHorizontalN(33,3);
		CrushHorizontalN(40,3);
		
		CrushHorizontalN(55,2);
		CrushHorizontalN(63,2);

		CrushHorizontalN(45,1);
		CrushHorizontalN(52,1);

		// With the left wall, cells 0 to 2 of rows 0, 1 and 2 open onto the outer left edge; 66,
		// 77 and 88 do the same for rows 6 to 8.
		CrushHorizontalNWithLeft(0,2);
		CrushHorizontalNWithLeft(11,2);
		CrushHorizontalNWithLeft(22,2);
		
		CrushHorizontalNWithLeft(66,2);
		CrushHorizontalNWithLeft(77,2);
		CrushHorizontalNWithLeft(88,2);

		CrushHorizontalN(8,2);
		CrushHorizontalN(19,2);
		CrushHorizontalN(30,2);
		
		CrushHorizontalN(74,2);
		CrushHorizontalN(85,2);
		CrushHorizontalN(96,2);



       CrushVerticalN(3,1);
	   CrushVerticalN(7,1);
	   CrushVerticalN(5,1);
		
		CrushVerticalN(38,5);
		
		CrushVerticalN(80,1);	
		CrushVerticalN(84,1);	
		
		CrushVerticalN(33,2);	
		CrushVerticalN(43,2);	
		
		
		// Besides the up walls at 0 and 11, each bottom-row cell 0..2 and 8..10 also loses its
		// down wall, which is the outer bottom edge.
		CrushVerticalNWithDown(0,2);
		CrushVerticalNWithDown(1,2);
		CrushVerticalNWithDown(2,2);
		CrushVerticalNWithDown(8,2);
		CrushVerticalNWithDown(9,2);
		CrushVerticalNWithDown(10,2);	
		
		// Opens columns 0 to 2 and 8 to 10 from row 6 to row 8; for column 0 that means the up
		// walls at 66 and 77.
		CrushVerticalNWithUp(66,2);
		CrushVerticalNWithUp(67,2);
		CrushVerticalNWithUp(68,2);
		CrushVerticalNWithUp(74,2);
		CrushVerticalNWithUp(75,2);
		CrushVerticalNWithUp(76,2);
		

		CrushVerticalN(25,4);
		CrushVerticalN(26,4);
		CrushVerticalN(28,4);
		CrushVerticalN(29,4);
		
		
	
		// The 36 removed cells are the four 3x3 corner blocks: columns 0 to 2 and 8 to 10 of rows
		// 0 to 2 and of rows 6 to 8.
		RemoveFromFrees(new int[]{0,1,2,8,9,10,11,12,13,19,20,21,22,23,24,30,31,32,
								 66,67,68,74,75,76,77,78,79,85,86,87,88,89,90,96,97,98});
		
	}
	
	private static void  PrepareLevelA4() {
		
		
		Maze2Sage sage = App.app.sage as Maze2Sage;
		// 8 by 8, so index = row * 8 + column.
		sage.grid=new MazeGrid(8,8,sage.mazeSkin.mazeParams.corridorSize,sage.mazeSkin.mazeParams.wallSize);
		
		
		
		
		CrushVerticalN(18,3);
		CrushVerticalN(19,3);
		CrushVerticalN(20,3);
		CrushVerticalN(21,3);

		CrushHorizontalN(18,3);
		CrushHorizontalN(42,3);
		
		CrushHorizontalN(9,5);
		CrushHorizontalN(49,5);
		
		CrushVerticalN(9,5);
		CrushVerticalN(14,5);
		
		CrushHorizontalN(24,1);
		CrushHorizontalN(32,1);
		CrushHorizontalN(30,1);
		CrushHorizontalN(38,1);
		
		
		CrushVerticalN(3,1);
		CrushVerticalN(4,1);
		CrushVerticalN(51,1);
		CrushVerticalN(52,1);
		
		// Must run after the grid is assigned, because it writes exits straight into that grid's
		// cells.
		CrushCorners();
		
		AddHorizontalTurners(new int[]{1,5,49,53,11,43});
		AddVerticalTurners(new int[]{8,14,40,46,25,29});
	}
	
	/// <summary>
	/// Indices 0, 7, 56 and 63 are the corners only on an 8 by 8 grid; each corner leaves the free
	/// list and gets exits on its two outer sides.
	/// </summary>
	private static void CrushCorners() {
		Maze2Sage sage = App.app.sage as Maze2Sage;
		
		RemoveFromFrees(new int[]{0,7,56,63});
		sage.grid.CellArray[0].ExitDown=true;
		sage.grid.CellArray[0].ExitLeft=true;
		sage.grid.CellArray[7].ExitDown=true;
		sage.grid.CellArray[7].ExitRight=true;
		
		
		sage.grid.CellArray[56].ExitUp=true;
		sage.grid.CellArray[56].ExitLeft=true;
		sage.grid.CellArray[63].ExitUp=true;
		sage.grid.CellArray[63].ExitRight=true;
		
		
	}
	private static void  PrepareLevelA3() {
		
		
		Maze2Sage sage = App.app.sage as Maze2Sage;
		sage.grid=new MazeGrid(8,8,sage.mazeSkin.mazeParams.corridorSize,sage.mazeSkin.mazeParams.wallSize);
		
		
		// Opens columns 0 and 7 over all 8 rows: 7 up walls each.
		CrushVerticalN(0,7);
		
		CrushVerticalN(7,7);
		
		CrushVerticalN(9,5);
		CrushVerticalN(14,5);
		
		
		
		CrushHorizontalN(0,7);	
		
		CrushHorizontalN(56,7);	
		
		
		// Opens columns 1 to 6 in rows 1 to 6; for example, 9 plus 5 right walls joins cells 9 to
		// 14.
		CrushHorizontalN(9,5);	
		CrushHorizontalN(17,5);	
		CrushHorizontalN(25,5);	
		CrushHorizontalN(33,5);	
		CrushHorizontalN(41,5);	
		CrushHorizontalN(49,5);	
		
		
		// true registers a horizontal turner and false a vertical one, the same flag that
		// AddHorizontalTurners and AddVerticalTurners pass.
		AdTurner(3,true);
		AdTurner(24,false);
		AdTurner(30,false);
		AdTurner(51,true);
		
		
	
	}
	
	/// <summary>
	/// Crashes howMuchWalls right walls starting at cix, which joins howMuchWalls + 1 cells.
	/// </summary>
	private static void  CrushHorizontalN(int cix,int howMuchWalls) {
		CrushHorizontal(cix,cix+howMuchWalls);
	}
	
	private static void  CrushHorizontalNWithLeft(int cix,int howMuchWalls) {
		CrushHorizontalN(cix,howMuchWalls);
		Maze2Sage sage = App.app.sage as Maze2Sage;
		MazeGrid grid=sage.grid;
		grid.CellArray[cix].CrashLeftWall();
	}
	
	private static void  CrushVerticalNWithDown(int cix,int howMuchWalls) {
		CrushVerticalN(cix,howMuchWalls);
		Maze2Sage sage = App.app.sage as Maze2Sage;
		MazeGrid grid=sage.grid;
		grid.CellArray[cix].CrashDownWall();
	}
	
	private static void  CrushVerticalNWithUp(int cix,int howMuchWalls) {
		CrushVerticalN(cix,howMuchWalls);
		Maze2Sage sage = App.app.sage as Maze2Sage;
		MazeGrid grid=sage.grid;
		grid.CellArray[cix].CrashUpWall();
	}
	
	private static void  PrepareLevelA2() {
		
		
		Maze2Sage sage = App.app.sage as Maze2Sage;
		sage.grid=new MazeGrid(8,8,sage.mazeSkin.mazeParams.corridorSize,sage.mazeSkin.mazeParams.wallSize);
		
		// The to index is exclusive: (0,7) crashes the right walls of 0..6 and opens the whole
		// bottom row.
		CrushHorizontal(0,7);
		
		CrushHorizontal(8,9);
		CrushHorizontal(10,11);
		CrushHorizontal(12,14);
		
		CrushHorizontal(20,22);
		
		CrushHorizontal(25,26);
		CrushHorizontal(25,26);
		CrushHorizontal(28,30);
	
		CrushHorizontal(33,36);
		
		CrushHorizontal(37,38);
		
		CrushHorizontal(41,43);
		
		CrushHorizontal(49,51);
		CrushHorizontal(52,53);
		CrushHorizontal(54,55);
		
		CrushHorizontal(56,63);
		
		
		
		CrushVerticalN(0,7);	
		
		
		CrushVerticalN(9,2);	
		CrushVerticalN(33,1);	
		CrushVerticalN(49,1);	
		
		
		CrushVerticalN(10,2);	
		
		
		CrushVerticalN(11,3);	
		
		CrushVerticalN(43,1);	
		CrushVerticalN(12,1);	
	
		
		CrushVerticalN(28,3);	
		CrushVerticalN(37,2);	
	
		CrushVerticalN(6,1);	
		CrushVerticalN(22,1);	
	
		CrushVerticalN(38,2);	
	
		CrushVerticalN(7,7);	
		
		
		AdTurner(2,true);	
		AdTurner(22,false);	
		AdTurner(27,true);	
		AdTurner(32,false);	
		AdTurner(52,true);	
		
			
		
	
	}
	
	private static void  PrepareLevelA1(int variant) {
		
		
		Maze2Sage sage = App.app.sage as Maze2Sage;
		sage.grid=new MazeGrid(8,8,sage.mazeSkin.mazeParams.corridorSize,sage.mazeSkin.mazeParams.wallSize);
		
		CrushHorizontal(56,63);
		CrushHorizontal(0,7);
		
		// Every column is opened from row 0 to row 7, and the outer rows are opened fully, giving
		// eight vertical corridors between two full rows.
		CrushVertical(0,56);
		CrushVertical(1,57);
		CrushVertical(2,58);
		CrushVertical(3,59);
		CrushVertical(4,60);
		CrushVertical(5,61);
		CrushVertical(6,62);
		CrushVertical(7,63);
		
		// Variant 1 puts turners on the even columns of row 3 (24, 26, 28, 30) and variant 2 on
		// the odd ones (25, 27, 29); any other value adds none.
		if (variant==1) {
			sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[24],true));
			sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[26],true));
			sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[28],true));
			sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[30],true));
		}
		if (variant==2) {
			sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[25],true));
			sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[27],true));
			sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[29],true));
		}
		
		
		
	}
	
	private static void  CrushHorizontal(int from, int to) {
		Maze2Sage sage = App.app.sage as Maze2Sage;
		MazeGrid grid=sage.grid;
		// Stops before to, so the right wall of to itself stays.
		for (int cix=from;cix<to;cix++)
			grid.CellArray[cix].CrashRightWall();
			}
	
	private static void  CrushVerticalN(int from, int by) {
		Maze2Sage sage = App.app.sage as Maze2Sage;
		// Example on 8 columns: (9,5) sets to = 49 and crashes the up walls of 9, 17, 25, 33 and
		// 41.
		CrushVertical(from,from+(by*sage.grid.Cols));
		}
	private static void  CrushVertical(int from, int to) {
		Maze2Sage sage = App.app.sage as Maze2Sage;
		MazeGrid grid=sage.grid;
		// Steps one row at a time, so only from's column is touched.
		for (int cix=from;cix<to;cix+=sage.grid.Cols)
			grid.CellArray[cix].CrashUpWall();
			}
	
	private static void  AdTurner(int cix, bool isHorizontal) {
		Maze2Sage sage = App.app.sage as Maze2Sage;
        sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[cix],isHorizontal));
			}
	
	
	private static void  AddHorizontalTurners(int[] cixs) {
		AddTurners(cixs,true);
	}
	
	private static void  AddVerticalTurners(int[] cixs) {
		AddTurners(cixs,false);
	}
	
	/// <summary>
	/// The cells stay in the grid with their walls; only their entries in freeCells go.
	/// </summary>
	private static void  RemoveFromFrees(int[] cixs) {
		Maze2Sage sage = App.app.sage as Maze2Sage;
				foreach (int cix in cixs) {
					sage.grid.freeCells.Remove(sage.grid.CellArray[cix]);
				}
	}
	
	private static void  AddTurners(int[] cixs,bool isHorizontal) {
		Maze2Sage sage = App.app.sage as Maze2Sage;
		foreach (int cix in cixs) {
			sage.grid.candidateTurners.Add(new MazeTurner(sage.grid.CellArray[cix],isHorizontal));
		}
		}
	
		
}
