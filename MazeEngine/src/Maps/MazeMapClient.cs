/*
 * A read-only IMaze snapshot. The constructor copies name, size, entrance and exit from another
 * maze, wrapping the positions in new Position objects. The values are exposed only through
 * explicit IMaze members, so callers must reach them through an IMaze reference.
 */
using System.Diagnostics;

namespace GrapeCity.Competition.Maze.Engine.Maps
{
	internal class MazeMapClient:IMaze
	{
		private readonly string mazeName;
		private readonly int mazeWidth;
		private readonly int mazeHeight;
		private readonly IPosition mazeEntrance;
		private readonly IPosition mazeExit;

		string IMaze.Name
		{
			get{return mazeName;}
		}
		int IMaze.Width
		{
			get{return mazeWidth;}
		}
		int IMaze.Height
		{
		    get{return mazeHeight;}
		}
		IPosition IMaze.Entrance
		{
		    get{return mazeEntrance;}
		}
		IPosition IMaze.Exit
		{
			get{return mazeExit;}
		}

		internal MazeMapClient(IMaze maze)
		{
			Trace.Assert(maze!=null);

			mazeName=string.Copy(maze.Name);
			mazeWidth=maze.Width;
			mazeHeight=maze.Height;
			mazeEntrance=new Position(maze.Entrance);
			mazeExit=new Position(maze.Exit);
		}
	}
}
