// Stand-in for Unity's WWW, WWWForm, AssetBundle and textures: real HTTP through HttpClient. The stand-in's
// AssetBundle format is UTF-8 text with one scene name a line.
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		readonly string url;
		long received, length = -1;
		byte[] data = new byte[0];
		string failure;
		AssetBundle bundle;

		public WWW(string url) : this(url, null) { }

		// With a form the request is a POST of its fields as a urlencoded form, else a GET.
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Task.Run(() => Fetch(form));
		}

		async Task Fetch(WWWForm form)
		{
			try
			{
				using HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
				using HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
				length = response.Content.Headers.ContentLength ?? -1;
				using Stream stream = await response.Content.ReadAsStreamAsync();
				MemoryStream body = new MemoryStream();
				byte[] buffer = new byte[8192];
				for (int n; (n = await stream.ReadAsync(buffer)) > 0; received += n) body.Write(buffer, 0, n);
				data = body.ToArray();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }
		public float progress { get { return isDone ? 1 : length > 0 ? (float)Interlocked.Read(ref received) / length : 0; } }
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// Each read returns a new, empty texture named after the URL's last segment. Unity's
		/// texture decodes the downloaded image.
		/// </summary>
		public Texture2D texture { get { return new Texture2D { name = url.Substring(url.LastIndexOf('/') + 1) }; } }

		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && isDone && failure == null)
				{
					bundle = new AssetBundle { scenes = text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0).ToArray() };
					AssetBundle.loaded.Add(bundle);
				}
				return bundle;
			}
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class AssetBundle : Object
	{
		internal static readonly List<AssetBundle> loaded = new List<AssetBundle>();
		internal string[] scenes;

		// Forgets the bundle's scenes; the bundle is destroyed.
		public void Unload(bool unloadAllLoadedObjects)
		{
			// The argument is ignored. In Unity, true also destroys the objects already loaded
			// from the bundle.
			loaded.Remove(this);
			destroyed = true;
		}
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}
}
