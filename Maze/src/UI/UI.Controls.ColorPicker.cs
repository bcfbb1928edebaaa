using System;
using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.Competition.Maze.UI.Controls
{
	/// <summary>
	/// A swatch of the selected colour; a click on it opens a ColorDialog to choose another.
	/// </summary>
	internal class ColorPicker : Panel
	{
		internal ColorPicker()
		{
			BorderStyle = BorderStyle.FixedSingle;
		}

		internal Color SelectedColor
		{
			get { return BackColor; }
			set { BackColor = value; }
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = SelectedColor;
				if (dialog.ShowDialog(this) == DialogResult.OK)
					SelectedColor = dialog.Color;
			}
		}
	}
}
