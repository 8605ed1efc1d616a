// Stand-in for Unity's WWW and WWWForm: not the engine. A local path is read at once; HTTP GET and
// POST go through .NET's HttpClient, which takes the standard http_proxy setting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW
	{
		/// <summary>
		/// Requests here give up after ten seconds; Unity's WWW has no timeout of its own.
		/// </summary>
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly Task request;
		private byte[] _bytes;
		private string _error;
		private Texture2D _texture;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			if (!url.StartsWith("http://") && !url.StartsWith("https://"))
			{
				Read(url);
				request = Task.CompletedTask;
				return;
			}
			request = form == null ? Fetch(client.GetAsync(url)) : Fetch(client.PostAsync(url, new FormUrlEncodedContent(form.fields)));
		}

		private void Read(string path)
		{
			try
			{
				_bytes = File.ReadAllBytes(path.StartsWith("file://") ? path.Substring(7) : path);
			}
			catch (Exception ex)
			{
				_error = ex.Message;
			}
		}

		private async Task Fetch(Task<HttpResponseMessage> sending)
		{
			try
			{
				HttpResponseMessage response = await sending;
				_bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) _error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception ex)
			{
				_error = ex.Message;
			}
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public string error
		{
			get { return isDone ? _error : null; }
		}

		public byte[] bytes
		{
			get { return isDone && _bytes != null ? _bytes : new byte[0]; }
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(bytes); }
		}

		public Texture2D texture
		{
			get
			{
				if (_texture == null && isDone) _texture = new Texture2D(bytes);
				return _texture;
			}
		}
	}
}
