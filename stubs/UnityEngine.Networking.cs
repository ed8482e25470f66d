// Stand-in for Unity's web requests (UnityEngine.Networking.UnityWebRequest, UnityEngine.WWW):
// real HTTP GETs through the framework's HttpClient, answered before the next frame.
using System;
using System.Buffers.Binary;
using System.Net.Http;
using UnityEngine.Networking;

namespace UnityEngine.Networking {

	public class DownloadHandler {
		public byte[] data;
		public string text { get { return data == null ? "" : System.Text.Encoding.UTF8.GetString (data); } }
	}

	public class UnityWebRequest : IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		string url;
		public DownloadHandler downloadHandler = new DownloadHandler ();
		public bool isNetworkError, isHttpError;
		public string error;

		public static UnityWebRequest Get (string url) { return new UnityWebRequest { url = url }; }

		public AsyncOperation SendWebRequest () {
			Console.WriteLine ("[web] GET " + url);
			try {
				// The GET blocks until the reply or the ten-second timeout, so the returned
				// operation is already done; Unity's SendWebRequest returns at once and finishes
				// over later frames.
				using (var r = client.GetAsync (url).GetAwaiter ().GetResult ()) {
					downloadHandler.data = r.Content.ReadAsByteArrayAsync ().GetAwaiter ().GetResult ();
					isHttpError = !r.IsSuccessStatusCode;
					if (isHttpError) error = "HTTP/1.1 " + (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch (Exception e) {
				isNetworkError = true;
				error = e.Message;
			}
			return new AsyncOperation { isDone = true };
		}

		public void Dispose () { }
	}
}

namespace UnityEngine {

	public class WWW : YieldInstruction {
		readonly UnityWebRequest request;

		public WWW (string url) {
			request = UnityWebRequest.Get (url);
			request.SendWebRequest ();
		}

		public string error { get { return request.error; } }

		// The texture takes the image's bytes, and its size from the PNG header.
		public void LoadImageIntoTexture (Texture2D tex) {
			var d = request.downloadHandler.data;
			if (request.error != null || d == null || d.Length < 24) return;
			tex.bytes = d;
			tex.width = BinaryPrimitives.ReadInt32BigEndian (d.AsSpan (16));
			tex.height = BinaryPrimitives.ReadInt32BigEndian (d.AsSpan (20));
		}
	}
}
