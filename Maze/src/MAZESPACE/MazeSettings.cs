using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MAZESPACE
{
	/// <summary>
	/// The user's block colours, AI assemblies and recent maps. They are read from the user's
	/// settings file when made, and stay null while there is none; Save writes them to it.
	/// </summary>
	[Serializable]
	internal class MazeSettings
	{
		private static readonly string fileName =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Maze.settings");

		private Color[] skinColors;
		private List<string> assemblies;
		private List<string> recentMaps;

		internal MazeSettings()
		{
			try
			{
				IFormatter f = new BinaryFormatter();
				using (Stream m = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					MazeSettings saved = (MazeSettings)f.Deserialize(m);
					skinColors = saved.skinColors;
					assemblies = saved.assemblies;
					recentMaps = saved.recentMaps;
				}
			} catch
			{
				// No settings saved yet, or none that can be read: the program starts with its own.
			}
		}

		internal Color[] SkinColors
		{
			get { return skinColors; }
			set { skinColors = value; }
		}

		internal List<string> Assemblies
		{
			get { return assemblies; }
			set { assemblies = value; }
		}

		internal List<string> RecentMaps
		{
			get { return recentMaps; }
			set { recentMaps = value; }
		}

		internal void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(fileName));
			IFormatter f = new BinaryFormatter();
			using (Stream m = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				f.Serialize(m, this);
			}
		}
	}
}
