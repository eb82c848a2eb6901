/// <summary>
/// Bit flags combined in a cell's Exits; North and East open give 5.
/// </summary>
[System.Flags]
public enum MazeCellExits
{
    None = 0,
    North = 1,
    South = 2,
    East = 4,
    West = 8
}
