// Stand-in of the book server for the AR textbook app, for local testing; it is not the real server.
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Web;

namespace ARServer
{
	/// <summary>
	/// Serves the book list, the fuzzy name search, and the book files and cover images from a data folder.
	/// </summary>
	public class BookServer : IDisposable
	{
		private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		private readonly HttpListener listener = new HttpListener();
		private readonly string dataDir;

		public BookServer(int port, string dataDir)
		{
			this.dataDir = Path.GetFullPath(dataDir);
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		}

		public void Start()
		{
			listener.Start();
			Thread thread = new Thread(Loop) { IsBackground = true, Name = "BookServer" };
			thread.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		private void Loop()
		{
			while (listener.IsListening)
			{
				try
				{
					HttpListenerContext context = listener.GetContext();
					Task.Run(() => Handle(context));
				}
				catch (Exception)
				{
					return;
				}
			}
		}

		private void Handle(HttpListenerContext context)
		{
			try
			{
				Route(context.Request, context.Response);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("ARServer: " + context.Request.RawUrl + ": " + e.Message);
				context.Response.Abort();
			}
		}

		private void Route(HttpListenerRequest request, HttpListenerResponse response)
		{
			// The raw path is used so that ".." segments reach the folder check instead of being folded away.
			string path = request.RawUrl.Split('?')[0];
			string method = request.HttpMethod;
			if (path == "/ARInterface/InstitutionService" && (method == "GET" || method == "POST"))
			{
				SendJson(response, File.ReadAllText(Path.Combine(dataDir, "books.json")));
			}
			else if (path == "/ARInterface/FuzzyQueryService" && method == "POST")
			{
				string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
				string name = HttpUtility.ParseQueryString(body, Encoding.UTF8)["bookname"] ?? "";
				JsonArray books = JsonNode.Parse(File.ReadAllText(Path.Combine(dataDir, "books.json"))).AsArray();
				JsonArray found = new JsonArray();
				foreach (JsonNode book in books)
				{
					string bookname = book?["bookname"]?.ToString() ?? "";
					if (bookname.Contains(name, StringComparison.OrdinalIgnoreCase))
					{
						found.Add(book?.DeepClone());
					}
				}
				SendJson(response, found.ToJsonString(JsonOptions));
			}
			else if (method == "GET" && Regex.Match(path, "^/ARManagementSystem/(file|images)/(.+)$") is { Success: true } m)
			{
				SendFile(response, m.Groups[1].Value, m.Groups[2].Value);
			}
			else
			{
				NotFound(response);
			}
		}

		private void SendFile(HttpListenerResponse response, string folder, string relative)
		{
			string root = Path.Combine(dataDir, folder) + Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(relative)));
			if (!full.StartsWith(root, StringComparison.Ordinal) || !File.Exists(full))
			{
				NotFound(response);
				return;
			}
			string type = full.EndsWith(".png", StringComparison.OrdinalIgnoreCase) ? "image/png" : "application/octet-stream";
			Send(response, 200, type, File.ReadAllBytes(full));
		}

		private static void SendJson(HttpListenerResponse response, string json)
		{
			Send(response, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
		}

		private static void NotFound(HttpListenerResponse response)
		{
			Send(response, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("not found"));
		}

		private static void Send(HttpListenerResponse response, int status, string contentType, byte[] body)
		{
			response.StatusCode = status;
			response.ContentType = contentType;
			response.ContentLength64 = body.Length;
			response.OutputStream.Write(body, 0, body.Length);
			response.OutputStream.Close();
		}
	}
}
