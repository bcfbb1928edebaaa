using System.Drawing;
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Elements;
using GrapeCity.Competition.Maze.Engine.Explorers;
using MAZESPACE;

namespace GrapeCity.Competition.Maze.EmbeddedEngine
{
	/// <summary>
	/// Paints each block as a square of its colour, one colour a MazeBLOCK; explorers are round
	/// and their footprints small and pale.
	/// </summary>
	internal class MazeSkin : IMazeSkin
	{
		private Color[] colors;
		private int blockSize = 16;

		internal MazeSkin()
		{
			ResetColor();
		}

		/// <summary>
		/// The colour of a MazeBLOCK, by its value.
		/// </summary>
		internal object this[int block]
		{
			get { return colors[block]; }
			set { colors[block] = (Color)value; }
		}

		/// <summary>
		/// No colours, as from settings never saved, leave the current ones.
		/// </summary>
		internal Color[] SkinColors
		{
			get { return colors; }
			set { if (value != null) colors = value; }
		}

		internal void ResetColor()
		{
			colors = new Color[]
				{
					Color.White, Color.DimGray, Color.LightGreen, Color.SaddleBrown, Color.Gold,
					Color.MediumPurple, Color.DodgerBlue, Color.LimeGreen, Color.Crimson
				};
		}

		public int BlockSize
		{
			get { return blockSize; }
			set { blockSize = value; }
		}

		public void PaintElement(Graphics g, int x, int y, MazeElement element)
		{
			PaintElement(g, x, y, blockSize, element);
		}

		public void PaintElement(Graphics g, int x, int y, int size, MazeElement element)
		{
			MazeBLOCK block = MazeBLOCK.FLOOR;
			if (element is Wall) block = MazeBLOCK.WALL;
			else if (element is Door) block = ((Door)element).IsLocked ? MazeBLOCK.DOOR_LOCK : MazeBLOCK.DOOR_OPEN;
			else if (element is Trigger) block = MazeBLOCK.TRIGGER;
			else if (element is Transport) block = MazeBLOCK.TRANSPORT;
			else if (element is Entrance) block = MazeBLOCK.ENTRANCE;
			else if (element is Exit) block = MazeBLOCK.EXIT;

			using (Brush brush = new SolidBrush(colors[(int)block]))
			{
				g.FillRectangle(brush, x * size, y * size, size, size);
			}
		}

		public void PaintExplorer(Graphics g, MazeExplorer e)
		{
			using (Brush brush = new SolidBrush(colors[(int)MazeBLOCK.EXPLORER]))
			{
				g.FillEllipse(brush, e.X * blockSize, e.Y * blockSize, blockSize, blockSize);
			}
		}

		public void PaintFootPrint(Graphics g, int x, int y)
		{
			using (Brush brush = new SolidBrush(Color.FromArgb(96, colors[(int)MazeBLOCK.EXPLORER])))
			{
				g.FillEllipse(brush, x * blockSize + blockSize / 4, y * blockSize + blockSize / 4, blockSize / 2, blockSize / 2);
			}
		}
	}
}
