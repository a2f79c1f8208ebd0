// Stand-in for the Unity engine (UnityEngine.WWW, WWWForm): real HTTP through one shared HttpClient.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>A GET, or a POST of the url-encoded form when it has fields. Frames.Step waits for it before resuming coroutines.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		internal readonly Task task;
		byte[] data;
		string failure;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			HttpContent content = null;
			if (form != null && form.fields.Count > 0)
			{
				content = new ByteArrayContent(form.data);
				content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			task = Send(url, content);
			Frames.requests.Add(this);
		}

		async Task Send(string url, HttpContent content)
		{
			try
			{
				HttpResponseMessage response = content == null
					? await client.GetAsync(url).ConfigureAwait(false)
					: await client.PostAsync(url, content).ConfigureAwait(false);
				data = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }

		public string error { get { return isDone ? failure : null; } }

		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>
		/// Only PNG data loads here, through the stub's LoadImage, and a refused load is ignored;
		/// Unity's method takes JPG as well as PNG.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

		public byte[] data
		{
			get
			{
				var parts = fields.ConvertAll(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value));
				return Encoding.UTF8.GetBytes(string.Join("&", parts));
			}
		}
	}
}
