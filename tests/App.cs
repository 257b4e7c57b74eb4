/*
 * Base for the scene tests. The constructor copies the sample data into a private temporary root,
 * starts the book server on a free loopback port and sends host output to Log. Only after that
 * does it start the player against that server and a separate app folder. The helpers turn strings
 * into player commands and read the shelf, prompt and grid through UIStatePlayer.instance. Dispose
 * resets the host, stops the server and deletes the whole root. Host and the player are reached
 * statically, so the assembly attribute keeps tests from running in parallel over them.
 */
using System.Net;
using System.Net.Sockets;
using ARServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// A fresh app for each test: the book server stand-in on a free loopback port over a copy of its sample data,
	/// persistentDataPath in a temporary folder, and scene 0 started through the player.
	/// </summary>
	public abstract class App : IDisposable
	{
		protected const string GridPath = "UIRoot/BookShelfScrollView/ScrollView/Grid/";
		protected readonly string Root = Directory.CreateTempSubdirectory("artest").FullName;
		protected readonly List<string> Log = new List<string>();
		protected readonly string Server;
		readonly BookServer server;

		protected App()
		{
			string source = Path.Combine(AppContext.BaseDirectory, "data");
			foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
			{
				// The relative path keeps the data's subfolders: data/a/b.json lands at
				// server/a/b.json, after its folder is created.
				string target = Path.Combine(ServerData, Path.GetRelativePath(source, file));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target);
			}
			// Binding to port 0 lets the OS choose a free port, which is read back and released so
			// BookServer can bind it.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new BookServer(port, ServerData);
			server.Start();
			Server = "http://127.0.0.1:" + port;
			Host.Output = Log.Add;
			Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Player.Player.Start(Server, AppData);
		}

		protected string ServerData { get { return Path.Combine(Root, "server"); } }
		protected string AppData { get { return Path.Combine(Root, "app"); } }
		protected static BookShelf Shelf { get { return UIStatePlayer.instance.sBookShelf; } }
		protected static string Prompt { get { return UIStatePlayer.instance.sPromptBox.label.text; } }

		protected static void Run(string command) { Player.Player.Execute(command); }
		protected static GameObject Find(string path) { return Player.Player.Find(path); }
		protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }

		protected static string[] GridNames()
		{
			Transform grid = UIStatePlayer.instance.sBookShelfScrollView.grud.transform;
			return Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name).ToArray();
		}

		// Keeps the entries of the server's book list that match.
		protected void KeepBooks(Func<string, bool> keep)
		{
			string path = Path.Combine(ServerData, "books.json");
			File.WriteAllLines(path, File.ReadAllLines(path).Where(l => !l.Contains("bookname") || keep(l)));
			string text = File.ReadAllText(path);
			// Entries are filtered line by line, so each must sit on one line. If the last kept
			// entry ends in "},", the cut after the last '}' drops that comma before "]" closes
			// the array again.
			File.WriteAllText(path, text.Remove(text.LastIndexOf('}') + 1) + "\n]");
		}

		protected void OpenBook(string name)
		{
			Run("click UIRoot/BookShelf Show");
			Run("click " + GridPath + name + " Commit");
		}

		public void Dispose()
		{
			Host.Reset();
			Host.Output = Console.WriteLine;
			server.Dispose();
			Directory.Delete(Root, true);
		}
	}
}
