using System;

using GrapeCity.Competition.Maze.Engine.Maps;
using GrapeCity.Competition.Maze.Engine.Explorers;

namespace GrapeCity.Competition.Maze.Engine
{
	/// <summary>
	/// This kind of class define the structure of MazeElement
	/// </summary>
	[Serializable]
	public abstract class MazeElement : IPosition
	{
		/// <summary>
		/// Elements hold no coordinates of their own; position is found by searching this map for
		/// the element's reference.
		/// </summary>
		private IMazeMap m_mazeMap = null;

		protected MazeElement(IMazeMap mazeMap)
		{
			// A null map would break the X and Y lookup, which scans the map.
			System.Diagnostics.Trace.Assert(mazeMap != null);

			m_mazeMap = mazeMap;
		}

		#region protected non-public methods

		protected IMazeMap MazeMap { get { return m_mazeMap; } }

		/// <summary>
		/// Gets the x-coordinate of the element on the related maze.
		/// </summary>
		protected int X
		{
			// Scans every cell, so each read costs Width*Height lookups; returns -1 when the
			// element is not placed on its map.
			get
			{
				for (int i = 0; i < MazeMap.Width; ++i)
				{
					for (int j = 0; j < MazeMap.Height; ++j)
					{
						Position position = new Position(i, j);

						// Matches by reference, so an element cloned onto another map is not found
						// here.
						if (!object.ReferenceEquals(MazeMap.GetElement(position), this))
						{
							continue;
						}

						return position.X;
					}
				}

				return -1;
			}
		}

		/// <summary>
		/// Gets the y-coordinate of the element on the related maze.
		/// </summary>
		protected int Y
		{
			// Same full scan as X; reading both X and Y scans the map twice.
			get
			{
				for (int i = 0; i < MazeMap.Width; ++i)
				{
					for (int j = 0; j < MazeMap.Height; ++j)
					{
						Position position = new Position(i, j);

						if (!object.ReferenceEquals(MazeMap.GetElement(position), this))
						{
							continue;
						}

						return position.Y;
					}
				}

				return -1;
			}
		}

		#endregion

		#region Public members
		/// <summary>
		/// Create a clone of the element on the specified map.
		/// </summary>
		public abstract MazeElement Clone(IMazeMap map);

		/// <summary>
		/// Gets a value of <see cref="PositionInfo"/> which defines the information of this element.
		/// </summary>
		public abstract PositionInfo ElementInfo { get; }
		#endregion

		#region as IPosition

		int IPosition.X { get { return X; } }

		int IPosition.Y { get { return Y; } }
		#endregion


		#region as MazeElement

		/// <summary>
		/// Determines whether the explorer can go into the element on the related and  defined maze.
		/// </summary>
		/// <returns>returns true if the explorer can go into the element.</returns>
		public virtual bool CanExplorerIn(IMazeExplorer explorer) { return false; }

		/// <summary>
		/// Determines whether the explorer can go out from the element on the related and  defined maze.
		/// </summary>
		/// <returns>returns true if the explorer can go out from the element.</returns>
		public virtual bool CanExplorerOut(IMazeExplorer explorer) { return true; }

		/// <summary>
		/// Called when the explorer go into this element.
		/// </summary>
		public virtual void OnExplorerIn(IMazeExplorer explorer) { }

		/// <summary>
		/// Called when the explorer go out from this element.
		/// </summary>
		public virtual void OnExplorerOut(IMazeExplorer explorer) { } 

		/// <summary>
		/// Called when the explorer steps this element.
		/// </summary>
		public virtual void OnExplorerStay(IMazeExplorer explorer) { }
		#endregion
	}
}
