/*
 * Declares the contracts that tie the maze pieces together. The engine creates explorers from a
 * thinker type, removes them by name, relays their messages, and answers their looks and moves.
 * The skin paints elements, explorers and footprints onto a Graphics. The game's Start, Stop and
 * Reset drive engine setup, cleanup and reset. The map interfaces give bounds checks and element
 * lookup, and the editor variant adds element writes.
 */
using System;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Drawing;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine
{
	public interface IMazeEngine
	{
		MazeExplorer CreateExplorer(Type thinkerType);

        /// <summary>
        /// This overload takes a name, and RemoveExplorer and Wisper take a name as well.
        /// </summary>
        MazeExplorer CreateExplorer(string name, Type thinkerType);

        void RemoveExplorer(string name);

        void Say(MazeExplorer mazeExplorer, string message, object information);

        bool Wisper(MazeExplorer mazeExplorer, string name, string message, object information);

        PositionInfo Look(MazeExplorer mazeExplorer, Direction direction);

        bool Move(MazeExplorer mazeExplorer, Direction direction);
	}

	public interface IMazeSkin
	{
		int BlockSize
		{
			get;
			set;
		}

		void PaintElement(Graphics g, int x, int y, MazeElement element);
		/// <summary>
		/// The second overload takes an explicit size instead of relying on a separate block-size
		/// setting.
		/// </summary>
		void PaintElement(Graphics g, int x, int y, int size, MazeElement element);
		void PaintExplorer(Graphics g, MazeExplorer e);
		void PaintFootPrint(Graphics g, int x, int y);
	}

    public interface IMazeGame
    {
        int Interval
        {
            get;
            set;
        }

        /// <summary>
        /// Running can only be read, while Paused can also be set from outside.
        /// </summary>
        bool Running
        {
            get;
        }

        bool Paused
        {
            get;
            set;
        }

        /// <summary>
        /// 开始游戏，从不可用到可用，触发引擎初始化
        /// </summary>
        void Start();

        /// <summary>
        /// 终止游戏，从可用到不可用，触发引擎清理
        /// </summary>
        void Stop();

        /// <summary>
        /// 重置游戏，游戏结束后，触发游戏逻辑复位。
        /// </summary>
        void Reset();
    }
}

namespace GrapeCity.Competition.Maze.Engine.Maps
{
    public interface IMazeMap : IMaze
    {
        bool IsValidPosition(IPosition position);
        bool IsValidPosition(int x, int y);

        MazeElement GetElement(IPosition position);
        MazeElement GetElement(int x, int y);
    }

    /// <summary>
    /// The editor variant adds element writes to the read-only lookups of IMazeMap.
    /// </summary>
    public interface IMazeMapEditor : IMazeMap, IMaze
    {
        void SetElement(IPosition position, MazeElement element);
        void SetElement(int x, int y, MazeElement element);
    }
}
