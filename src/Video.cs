using System.Collections.Generic;

/// <summary>The battle's record: every command (a move or a skill) in order, as a replay plays them back.</summary>
public class Video
{
	public static Video instance = new Video();

	public class Command
	{
		public int side;
		public string type;
		public int grid;
		public int param;
	}

	public List<Command> commands = new List<Command>();

	public void noteCommand(int side, string type, int grid, int param)
	{
		commands.Add(new Command() { side = side, type = type, grid = grid, param = param });
	}

	/// <summary>A new battle starts a new record.</summary>
	public void clear()
	{
		commands.Clear();
	}
}
