/*
 * Carves a maze into the map. WallGen fills it first, then every graph node from GridGen becomes a
 * path except the entrance and exit. A random walk over the node grid then opens the map cell
 * beside each node in the direction it moves, which joins neighboring nodes. The walk holds one
 * direction for up to pathLength steps and records nodes where it had a choice. When it runs out
 * of unvisited neighbors, it resumes from a random recorded node that still has one, and it stops
 * once none is left.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.Generators
{
    [Name("Lv2. Straight Maze")]
    [Author("GrapeCity")]
    public class GraphMazeGen : IMazeMapGenerator
    {
        public void SetupRenderSupport(Control screen)
        {
        }

        public void SetupSkinSupport(IMazeSkin skin)
        {
        }

        /// <summary>
        /// The straight-run length is half the map width, for example 21 / 2 = 10. The method
        /// always reports success.
        /// </summary>
        public bool Generate(int seed, IMazeMapEditor mapEditor)
        {
            GenerateGraphMaze(seed, mapEditor, mapEditor.Width / 2);

            return true;
        }

        /// <summary>
        /// Integer values of the directions, which IsDeadPosition uses to turn its loop index 0 to
        /// 3 into a grid offset.
        /// </summary>
        private static readonly int UpDir = (int)Direction.Up;
        private static readonly int LeftDir = (int)Direction.Left;
        private static readonly int RightDir = (int)Direction.Right;
        private static readonly int DownDir = (int)Direction.Down;

        /// <summary>
        /// The seed only drives the random walk, because WallGen always receives 0. Larger
        /// pathLength values give longer straight corridors.
        /// </summary>
        internal static void GenerateGraphMaze(
            int seed, IMazeMapEditor mapEditor, int pathLength)
        {
            WallGen wgen = new WallGen();
            wgen.Generate(0, mapEditor);

            RandomUtil rnd = new RandomUtil(seed);

            MapUtil map = new MapUtil(mapEditor);
            // Node coordinates are [column, row] in the node grid, and each entry holds a map
            // position. graphAccess marks visited nodes in the same coordinates.
            Position[,] nodes = GridGen.GetGraphNodes(map.Width, map.Height);

            int width = nodes.GetLength(0);
            int height = nodes.GetLength(1);
            bool[,] graphAccess = new bool[width, height];

            for (int row = 0; row < height; row++)
            {
                for (int column = 0; column < width; column++)
                {
                    graphAccess[column, row] = false;

                    var p = nodes[column, row];
                    // The entrance and exit keep their elements and are not overwritten with
                    // paths.
                    if(map.IsExit(p) || map.IsEntrance(p))
                    {
                        continue;
                    }
                    map.SetElement(p,
                        new Path(mapEditor));
                }
            }

            // Holds visited nodes that had more than one unvisited neighbor when the walk reached
            // them. It may hold duplicates and is pruned after every walk.
            List<Position> branch = new List<Position>();
            Position current = new Position(rnd.Next(0, width), rnd.Next(0, height));
            graphAccess[current.X, current.Y] = true;

            while (true)
            {
                // Resetting here means a walk resumed from a branch node starts with a fresh
                // random direction.
                int stepCount = 0;
                Direction direction = Direction.Up;

                while (true)
                {
                    Direction[] availableDirs = GetValidDirections(
                            current, graphAccess, width, height);
                    if (availableDirs != null && availableDirs.Length > 0)
                    {
                        if (availableDirs.Length > 1)
                        {
                            branch.Add(current);
                        }

                        // With pathLength 10: at stepCount 0 the direction is random, and at
                        // stepCount 1 to 9 it is kept while still available. At stepCount 10 the
                        // count resets and a new random direction starts the next run, so a run
                        // lasts at most 10 steps. With pathLength 0 or 1, every step picks a
                        // random direction.
                        if (stepCount == 0)
                        {
                            direction = rnd.NextDirection(availableDirs);
                        }
                        else if (stepCount > 0 && stepCount < pathLength)
                        {
                            bool contain = false;

                            foreach (var test in availableDirs)
                            {
                                if (test == direction)
                                {
                                    contain = true;
                                    break;
                                }
                            }

                            if (contain)
                            {
                                direction = direction;
                            }
                            else
                            {
                                direction = rnd.NextDirection(availableDirs);
                            }
                        }
                        else
                        {
                            stepCount = 0;
                            direction = rnd.NextDirection(availableDirs);
                        }
                        stepCount++;

                        if (direction != Direction.None)
                        {
                            // step moves within the node grid and is marked visited. realStep
                            // moves within the map from the current node's map position, and it is
                            // the cell opened to link the two nodes.
                            var step = Position.GetPositionByDirection(
                                current, direction);
                            graphAccess[step.X, step.Y] = true;

                            var realStep = Position.GetPositionByDirection(
                                nodes[current.X, current.Y], direction);
                            if (map.IsValidPosition(realStep))
                            {
                                map.SetElement(realStep,
                                    new Path(mapEditor));
                            }

                            current = step;
                        }
                    }
                    else
                    {
                        break;
                    }
                }

                // The walk stopped because current has no unvisited neighbor, so it cannot be
                // resumed from.
                branch.RemoveAll(p => Position.Equality(p, current));

                List<Position> newBranch = new List<Position>();
                // Keeps only recorded nodes that still have an unvisited neighbor. Nodes only ever
                // lose neighbors, so dropped ones never come back.
                foreach (var test in branch)
                {
                    if (!IsDeadPosition(test, graphAccess, width, height))
                    {
                        newBranch.Add(test);
                    }
                }
                branch.Clear();
                branch = newBranch;

                // Resumes carving from a random live branch node. When none remain, generation
                // ends.
                if (branch.Count != 0)
                {
                    current = rnd.NextPosition(branch);
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Returns true when every in-bounds neighbor is already visited, and out-of-range
        /// neighbors are ignored. Any loop index other than the Up, Left or Right value is treated
        /// as down.
        /// </summary>
        private static bool IsDeadPosition(
            IPosition current, bool[,] graphAccess, int width, int height)
        {
            int x = current.X;
            int y = current.Y;

            for (int d = 0; d < 4; d++)
            {
                int testX = x;
                int testY = y;

                if (d == UpDir)          testY--;
                else if (d == LeftDir)   testX--;
                else if (d == RightDir)  testX++;
                else                     testY++;
                if (testX >= 0 && testX < width && testY >= 0 && testY < height && 
                    !graphAccess[testX, testY])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Tries the Direction values 0 through 3 and keeps those leading to an in-bounds,
        /// unvisited node. It returns an empty array, not null, at a dead end.
        /// </summary>
        private static Direction[] GetValidDirections(
            IPosition current, bool[,] graphAccess, int width, int height)
        {
            List<Direction> dirList = new List<Direction>();

            for (int d = 0; d < 4; d++)
            {
                var next = Position.GetPositionByDirection(current, (Direction)d);
                if (IsValidPosition(next, graphAccess, width, height))
                    dirList.Add((Direction)d);
            }

            return dirList.ToArray();
        }

        private static bool IsValidPosition(
            IPosition test, bool[,] graphAccess, int width, int height)
        {
            // Bounds are checked before indexing graphAccess, so out-of-range neighbors return
            // false instead of throwing.
            if (test.X >= 0 && test.X < width)
                if (test.Y >= 0 && test.Y < height)
                    if (!graphAccess[test.X, test.Y])
                        return true;
            return false;
        }

    }
}
