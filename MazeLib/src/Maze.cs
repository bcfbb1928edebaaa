/*
 * Defines the shared maze vocabulary: a grid coordinate value type, movement directions, cell
 * kinds, and the interfaces through which a maze, an explorer and an AI player talk. An IMazeAI
 * receives an IMaze and an IExplorer in Think and steers by calling Look, Move or Stay on the
 * explorer. Hear delivers what other players send through Say and Whisper. Position is the
 * concrete IPosition used to step from one cell to its neighbour.
 */
using System;

namespace GrapeCity.Competition.Maze {
    [Serializable]
    public struct Position : IPosition {
        private int pointX;
        private int pointY;
        public static readonly Position Zero = new Position(0, 0);
        public Position(int x, int y) {
            pointX = x;
            pointY = y;
        }
        public Position(IPosition p)
            : this(p.X, p.Y) {
        }
        public int X {
            get { return pointX; }
            set { pointX = value; }
        }
        public int Y {
            get { return pointY; }
            set { pointY = value; }
        }

        public override string ToString() {
            return String.Format("({0}, {1})", pointX, pointY);
        }

        /// <summary>
        /// Compares by coordinates against any IPosition, not just Position, so a Position equals
        /// another implementation that sits at the same cell.
        /// </summary>
        public override bool Equals(object o) {
            if (o != null && o is IPosition) {
                IPosition right = (IPosition) o;
                if (pointX == right.X && pointY == right.Y) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Shifts each coordinate by one and weights Y by 1024; for (2, 3) this gives 3 + 4 * 1024
        /// = 4099.
        /// </summary>
        public override int GetHashCode() {
            int xHash = pointX + 1;
            int yHash = pointY + 1;
            return xHash + yHash * 1024;
        }

        /// <summary>
        /// Y grows downward: Up subtracts one from Y and Down adds one, so (5, 5) moved Up becomes
        /// (5, 4); None or any other value yields a copy of the source.
        /// </summary>
        public static Position GetPositionByDirection(IPosition source, Direction direction) {
            switch (direction) {
                case Direction.Right:
                    return new Position(source.X + 1, source.Y);
                case Direction.Left:
                    return new Position(source.X - 1, source.Y);
                case Direction.Up:
                    return new Position(source.X, source.Y - 1);
                case Direction.Down:
                    return new Position(source.X, source.Y + 1);
                default:
                    return new Position(source);
            }
        }

        /// <summary>
        /// Static coordinate comparison for two IPosition values of any type.
        /// </summary>
        public static bool Equality(IPosition left, IPosition right) {
            return left.X == right.X && left.Y == right.Y;
        }
    }

    public enum Direction {
        Left,
        Right,
        Up,
        Down,
        None
    }

    /// <summary>
    /// The explorer is itself an IPosition, exposing its own coordinates alongside Location.
    /// </summary>
    public interface IExplorer : IPosition {
        string Name { get; }
        int Steps { get; }
        PositionInfo Current { get; }
        IPosition Location { get; }
        PositionInfo Look(Direction direction);
        //发送广播消息。message是消息内容，information是用来交换的信息。
        void Say(string message, object information);
        //发送私信。name是接收方玩家名，message是消息内容，information是用来交换的信息。
        bool Whisper(string name, string message, object information);
        //原地不动。占一个步数。
        void Stay();
        //移动指定方向。direction指定方向。如果为预期的游戏动作或者受干扰而导致的异常情况而无法移动，则返回false。
        bool Move(Direction direction);
    }
	
	/// <summary>
    /// 迷宫接口
    /// </summary>
    public interface IMaze {
        /// <summary>
        /// 迷宫名称
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 迷宫长
        /// </summary>
        int Width { get; }

        /// <summary>
        /// 迷宫宽
        /// </summary>
        int Height { get; }

        /// <summary>
        /// 入口坐标
        /// </summary>
        IPosition Entrance { get; }

        /// <summary>
        /// 出口坐标
        /// </summary>
        IPosition Exit { get; }

    }

    public interface IMazeAI {
        //初始化。
        void Initialize();
        //中止。
        void Terminate();
        //负责思考，移动。
        void Think(IMaze maze, IExplorer explorer);
        //负责监听其它人的消息。
        void Hear(string name, string message, object information);
    }
    
    public interface IPosition {
        int X { get; }
        int Y { get; }
    }

    /// <summary>
    /// Kinds of cell an explorer can report through Current or Look.
    /// </summary>
    public enum PositionInfo {
        Unknown,
        Entrance,
        Exit,
        Path,
        Wall,
        Door,
        Trigger,
        Treasure,
        Danger,
        Transport
    }

}
