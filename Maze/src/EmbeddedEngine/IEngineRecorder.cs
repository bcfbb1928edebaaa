namespace GrapeCity.Competition.Maze.EmbeddedEngine
{
	/// <summary>
	/// Takes down what explorers say and whisper. It is called on the thinkers' threads.
	/// </summary>
	internal interface IEngineRecorder
	{
		void WriteRecord(string name, string text);
	}
}
