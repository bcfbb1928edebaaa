/*
 * Lets the user draw the map by hand in a modal MazeEditorDialog. The dialog gets the seed, the
 * map and whatever skin SetupSkinSupport stored; the skin stays null unless that hook runs before
 * Generate.
 */
using GrapeCity.Competition.Maze.Engine;
using GrapeCity.Competition.Maze.Engine.Maps;
using System.Windows.Forms;
namespace GrapeCity.Competition.Maze.Generators
{
	[Name("Manual Maze Editor")]
	public class ManualMazeEditor : IMazeMapGenerator
	{
		IMazeSkin skin = null;

		public void SetupRenderSupport(Control screen)
		{
		}

		public void SetupSkinSupport(IMazeSkin skin)
		{
			this.skin = skin;
		}

		public bool Generate(int seed, IMazeMapEditor map)
		{
			// ShowDialog blocks until the dialog closes, and true is returned no matter what the
			// user did.
			using (var form = new MazeEditorDialog(seed, map, skin))
				form.ShowDialog();
			return true;
		}
	}
}
