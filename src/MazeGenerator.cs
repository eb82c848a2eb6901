using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MazeGenerator {

    public MazeGenerator() {}

	/// <summary>
	/// Carves a maze by depth-first recursive backtracking. Seeding Unity's global generator makes
	/// the same seed, size and start give the same maze, but it also resets random state for every
	/// other caller.
	/// </summary>
	public static MazeGrid GenerateMaze(int seed, int cols, int rows, bool wrap, Vector2 initialPosition, MazeSkinMazeParams mazeParams){
		UnityEngine.Random.seed = seed;

		Stack<GridLocation> stack = new Stack<GridLocation>();		// stack for the recursive back-tracking
		MazeGrid grid = new MazeGrid(cols,rows, mazeParams.corridorSize, mazeParams.wallSize);									// the grid object that we are populating
		// Goes up by one on each step forward and down by one on each step back, so it always
		// equals the cell's path length from the start along the carved tree.
		int crawlDistance = 0;										// used to color cells based on distance from start
		grid.maxCrawlDistance = 0;				
		GridLocation current = grid.WrapCoordinates((int)initialPosition.x, (int)initialPosition.y);
		grid.GetCellAt(current).IsStartCell = true;				// Set the start cell
		// This first push keeps the loop alive until the start cell runs out of free neighbours.
		// Its last visit pops this entry and ends the loop.
		stack.Push(current);											// push it onto the stack
		
		while(stack.Count > 0){										// while the stack isn't empty
			
			MazeCell cell = grid.GetCellAt(current);	// query to get the current cell
			cell.Flagged = true;									// flag it, so we don't look at it again
			cell.CrawlDistance = crawlDistance;						// update the crawl distance
			
			MazeCellExits freeNeighborsLocations = MazeCellExits.None;// start off assuming there are no neighbors we can travel to
			
			// if we aren't at the leftmost column, and the cell to the west isn't flagged,
			// then we can pass this point by marking the direction as one we can travel over
			if((wrap || current.x != 0) && !grid.GetCellAt(current.x-1,current.y).Flagged){
				freeNeighborsLocations |= MazeCellExits.West;
			}
			
			// if we aren't at the rightmost column, and the cell to the east isn't flagged,
			// then we can pass this point by marking the direction as one we can travel over			
			if((wrap || current.x != cols-1) && !grid.GetCellAt(current.x+1,current.y).Flagged){
				freeNeighborsLocations |= MazeCellExits.East;
			}
			
			// if we aren't at the bottom row, and the cell to the south isn't flagged,
			// then we can pass this point by marking the direction as one we can travel over
			if((wrap || current.y != 0) && !grid.GetCellAt(current.x,current.y-1).Flagged){
				freeNeighborsLocations |= MazeCellExits.South;
			}
			
			// if we aren't at the top row, and the cell to the north isn't flagged,
			// then we can pass this point by marking the direction as one we can travel over
			if((wrap || current.y != rows-1) && !grid.GetCellAt(current.x,current.y+1).Flagged){
				freeNeighborsLocations |= MazeCellExits.North;
			}
			
			// if the cell has unvisited neighbors		
			if(freeNeighborsLocations != MazeCellExits.None){
				
				crawlDistance += 1;								// increment the crawl distance
				stack.Push(current);							// push the current location onto the stack
				
				// get a random route from the available routes
				MazeCellExits randomExit = MazeGenerator.GetRandomExit(freeNeighborsLocations);
				// mark that we are traveling over this path					
				cell.Exits |= randomExit;
				
				// Flip the direction so the neighbour records the same passage from its side. Both
				// cells must carry the exit to agree on the wall.
				if(randomExit == MazeCellExits.North){
					// travel to the north, and mark the path that we traveled here from
					current = new GridLocation(current.x,current.y+1);
					randomExit = MazeCellExits.South;
				} else if(randomExit == MazeCellExits.South){
					// travel to the south, and mark the path that we traveled here from
					current = new GridLocation(current.x,current.y-1);
					randomExit = MazeCellExits.North;
				} else if(randomExit == MazeCellExits.West){
					// travel to the west, and mark the path that we traveled here from
					current = new GridLocation(current.x-1,current.y);
					randomExit = MazeCellExits.East;
				} else if(randomExit == MazeCellExits.East){
					// travel to the east, and mark the path that we traveled here from
					current = new GridLocation(current.x+1,current.y);
					randomExit = MazeCellExits.West;
				}
				
				// get the cell at the current position and mark our path to it
				cell = grid.GetCellAt(current);
				cell.Exits |= randomExit;
				
			} else {
				// Distance only grows while moving forward, so checking the maximum at each
				// backtrack is enough to catch it.
				if(grid.maxCrawlDistance < crawlDistance){
					grid.maxCrawlDistance = crawlDistance;
				}

				// if there aren't any valid neighbors, then we have reached a dead end
				// decrement the crawl distance
				crawlDistance -= 1;
				
				// if this cell is not connected on more than one side, then mark it as
				// a dead end
				if(cell.NumberOfExits == 1){
					cell.IsDeadEnd = true;
				}
				
				// pop it off the stack, so we can look at the next 
				current = stack.Pop();
			}
		}		

		// Scales distances to 0..1 for colouring. For example, a cell at distance 6 with a maximum
		// of 24 gets 0.25.
		foreach( MazeCell mazeCell in grid.CellArray) {
			mazeCell.NormalizedDistance = (float)mazeCell.CrawlDistance / grid.maxCrawlDistance;
		}

		return grid;
	}
	
	/// <summary>
	/// Given a set of valid exits, return a uniformly random exit
	/// </summary>
	/// <returns>
	/// The random route.
	/// </returns>
	/// <param name='validExits'>
	/// Valid exits.
	/// </param>
	private static MazeCellExits GetRandomExit(MazeCellExits validExits){
		
		// The order of the list is fixed, so a given seed always picks the same direction. For
		// example, three exits with value 0.7 give 2.1, which is index 2.
		List<MazeCellExits> exitList = new List<MazeCellExits>();		// Keep a list of the valid directions we can take
		
		if((validExits & MazeCellExits.North) == MazeCellExits.North){	// If north is a valid exit
			exitList.Add(MazeCellExits.North);							// add it to the list
		}
		
		if((validExits & MazeCellExits.South) == MazeCellExits.South){	// If south is a valid exit
			exitList.Add(MazeCellExits.South);							// add it to the list
		}
		
		if((validExits & MazeCellExits.East) == MazeCellExits.East){	// If east is a valid exit
			exitList.Add(MazeCellExits.East);							// add it to the list
		}
		
		if((validExits & MazeCellExits.West) == MazeCellExits.West){	// If west is a valid exit
			exitList.Add(MazeCellExits.West);							// add it to the list
		}
		
		int choice = (int)(UnityEngine.Random.value*exitList.Count);	// Get a random number between 0 and 1 and scale it to the number of elements
		// in our exit list. Random.value can be 1, so keep the index in range.
		if(choice == exitList.Count){
			choice--;
		}
		
		return exitList[choice];										// return the random value
	}
}
