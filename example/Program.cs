// Starts the player: scene 0 against the book server, then one command a line from standard input.
namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			string server = "http://127.0.0.1:8080";
			string data = Path.Combine(Directory.GetCurrentDirectory(), "PlayerData");
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--server") server = args[i + 1].TrimEnd('/');
				else if (args[i] == "--data") data = Path.GetFullPath(args[i + 1]);
			}
			Player.Start(server, data);
			Console.WriteLine("commands: click PATH METHOD [ARG], type PATH TEXT, found PATH, lost PATH, touch PHASE X Y DX DY [X Y DX DY], key NAME, frames N, tree [PATH], show PATH, quit");
			for (string line; (line = Console.ReadLine()) != null;)
				if (!Player.Execute(line)) break;
		}
	}
}
