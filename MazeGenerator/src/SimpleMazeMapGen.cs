/*
 * Builds a random maze by first making every cell except the entrance and exit a Wall, then
 * opening Path cells with a randomized depth-first walk from the entrance that keeps its backtrack
 * points on a stack. A cell may be opened only if each of its four neighbours is a wall, apart
 * from the cell the walk comes from, with off-map neighbours counting as walls. Each new cell
 * therefore touches just one open cell. Finally, a horizontal corridor is dug from the exit until
 * it reaches a cell that is not a Wall.
 */
using System;
using System.Collections.Generic;
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Elements;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
    /// <summary>
    /// Generate simple maze map
    /// </summary>
    [NameAttribute("Lv2. Random Maze")]
    [Author("GrapeCity")]
    public class SimpleMazeMapGen : IMazeMapGenerator
    {
        #region Implements of IMazeMapGenerator

        public void SetupRenderSupport(Control screen)
        {
        }

        public void SetupSkinSupport(IMazeSkin skin)
        {
        }

        public bool Generate(int seed, IMazeMapEditor map)
        {
            try
            {
                Random rnd = new Random(seed);
                int width = map.Width;
                int height = map.Height;

                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        if (x == map.Entrance.X && y == map.Entrance.Y) continue;
                        if (x == map.Exit.X && y == map.Exit.Y) continue;

                        map.SetElement(x, y, new Wall(map));
                    }
                }

                Position curpos = new Position(map.Entrance);
                Stack<Position> nodestack = new Stack<Position>();
                // Holds the directions already tried from the current cell; it is cleared whenever
                // the walk moves forward or backtracks, so each cell gets four fresh attempts.
                List<Direction> tested = new List<Direction>();
                Direction dir;
                Position topos;
                bool first;

                while (true)
                {
                    // Draws random directions until an untried one appears, which sets first to
                    // true. Once all four are in tested, it stops with first false and dir holding
                    // an already tried direction.
                    do
                    {
                        dir = (Direction)rnd.Next(4);
                        topos = Position.GetPositionByDirection(curpos, dir);

                        first = false;

                        if (!tested.Contains(dir))
                        {
                            tested.Add(dir);
                            first = true;
                            break;
                        }
                        else
                        {
                            if (tested.Count >= 4)
                                break;
                        }
                    } while (true);

                    // On success the current cell is saved as a backtrack point and the walk steps
                    // into the newly opened cell.
                    if (CanPath(map, curpos, topos))
                    {
                        nodestack.Push(curpos);
                        tested.Clear();

                        curpos = topos;
                        map.SetElement(curpos.X, curpos.Y, new Path(map));
                    }
                    else
                    {
                        // A failed fresh direction just loops back to draw another one; only after
                        // all four have failed does the walk backtrack, and an empty stack ends
                        // the carving.
                        if (!first)
                        {
                            if (nodestack.Count == 0) break;
                            // The popped cell tries all four directions afresh.
                            curpos = nodestack.Pop();
                            tested.Clear();
                        }
                    }
                }

                curpos = new Position(map.Exit);
                // Next(100) yields 0 to 99, so Right is chosen for 51 to 99 and Left for 0 to 50.
                Direction lastdir = rnd.Next(100) > 50 ? Direction.Right : Direction.Left;

                Position toexitpos = Position.GetPositionByDirection(curpos, lastdir);
                // An exit on that edge turns the passage before its first cell.
                if (!map.IsValidPosition(toexitpos))
                {
                    lastdir = lastdir == Direction.Right ? Direction.Left : Direction.Right;
                    toexitpos = Position.GetPositionByDirection(curpos, lastdir);
                }

                // Each pass opens the current cell and steps one further, continuing while the
                // next cell is still a Wall, so the corridor stops beside the first non-Wall cell.
                do
                {
                    map.SetElement(toexitpos, new Path(map));
                    Position last = toexitpos;
                    toexitpos = Position.GetPositionByDirection(toexitpos, lastdir);
                    // Stepping off the map reverses direction and steps from the last opened cell
                    // instead; if that is also off the map, generation fails.
                    if (!map.IsValidPosition(toexitpos))
                    {
                        if (lastdir == Direction.Right) lastdir = Direction.Left;
                        else lastdir = Direction.Right;

                        toexitpos = Position.GetPositionByDirection(last, lastdir);
                        if (!map.IsValidPosition(toexitpos)) return false;
                    }
                } while (map.GetElement(toexitpos) is Wall);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rejects targets that are off the map, already a Path, or the entrance or exit, before
        /// checking the target's neighbours.
        /// </summary>
        private static bool CanPath(IMazeMap map, IPosition from, IPosition to)
        {
            if (!map.IsValidPosition(to)) return false;

            if (map.GetElement(to) is Path) return false;
            if (map.Entrance.X == to.X && map.Entrance.Y == to.Y) return false;
            if (map.Exit.X == to.X && map.Exit.Y == to.Y) return false;

            return CanPath(map, from.X, from.Y, to.X, to.Y);
        }

        /// <summary>
        /// Every neighbour of the target must be a wall unless it is the source cell. For example,
        /// moving from (3,2) to (4,2) requires walls at (4,1), (4,3) and (5,2), while (3,2) may be
        /// open.
        /// </summary>
        private static bool CanPath(IMazeMap map, int fromX, int fromY, int toX, int toY)
        {
            if (!IsWall(map, toX, toY - 1))
            {
                if (fromX != toX || fromY != toY - 1)
                {
                    return false;
                }
            }

            if (!IsWall(map, toX, toY + 1))
            {
                if (fromX != toX || fromY != toY + 1)
                {
                    return false;
                }
            }

            if (!IsWall(map, toX - 1, toY))
            {
                if (fromX != toX - 1 || fromY != toY)
                {
                    return false;
                }
            }

            if (!IsWall(map, toX + 1, toY))
            {
                if (fromX != toX + 1 || fromY != toY)
                {
                    return false;
                }
            }
            return true;
        }

        private static bool IsWall(IMazeMap map, int x, int y)
        {
            // invalid position everything is wall in this case
            if (x < 0 || x >= map.Width) return true;
            if (y < 0 || y >= map.Height) return true;

            return map.GetElement(x, y) is Wall;
        }

        #endregion
    }
}
