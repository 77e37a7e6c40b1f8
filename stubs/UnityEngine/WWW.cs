// Stand-in for Unity's engine: WWW and WWWForm, synchronous real HTTP (HttpClient, proxy from http_proxy) or file reads.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		public readonly string url;
		public readonly string error;
		public readonly byte[] bytes = new byte[0];
		AssetBundle bundle;

		public WWW(string url) : this(url, (HttpContent)null) { }

		public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, Raw(postData, headers)) { }

		/// <summary>
		/// The request finishes inside the constructor, so isDone is always true. Unity's WWW
		/// downloads asynchronously.
		/// </summary>
		WWW(string url, HttpContent content)
		{
			this.url = url;
			try {
				if (!url.StartsWith("http://") && !url.StartsWith("https://")) {
					bytes = File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url);
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(content == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = content };
				using (HttpResponseMessage response = client.Send(request)) {
					if (!response.IsSuccessStatusCode) {
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
						return;
					}
					MemoryStream data = new MemoryStream();
					response.Content.ReadAsStream().CopyTo(data);
					bytes = data.ToArray();
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}

		static HttpContent Raw(byte[] postData, Dictionary<string, string> headers)
		{
			ByteArrayContent content = new ByteArrayContent(postData);
			foreach (var h in headers)
				if (h.Key != "Content-Length")
					content.Headers.TryAddWithoutValidation(h.Key, h.Value);
			return content;
		}

		/// <summary>
		/// The version is ignored and nothing is cached, so each call downloads again.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return true; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>
		/// Only width and height are read from the PNG header, and no pixels are decoded.
		/// </summary>
		public Texture2D texture
		{
			get
			{
				byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
				if (bytes.Length < 24 || !bytes.AsSpan(0, 8).SequenceEqual(png))
					return new Texture2D(8, 8);
				return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)));
			}
		}

		public AssetBundle assetBundle { get { return bundle ?? (bundle = new AssetBundle(text)); } }

		public void Dispose() { bundle = null; }
	}
}
