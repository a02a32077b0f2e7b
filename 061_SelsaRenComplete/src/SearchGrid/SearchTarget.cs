/*
 * The scope of a grid search: the current grid, its selection, or all grids.
 */
namespace SelsaRen.Complete.SearchGrid
{
    public enum SearchTarget : int
    {
        CurrentGrid = 0,
        GridSelection = 1,
        AllGrids = 2
    }
}
