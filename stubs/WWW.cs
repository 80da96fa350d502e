// Stand-in for the Unity engine's WWW, not the engine itself: a real HTTP GET of its URL through
// one HttpClient, made on first use (so HttpClient.DefaultProxy set before then applies).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine {

	public sealed class WWW {
		static HttpClient client;
		readonly Task<byte[]> request;

		public WWW (string url) {
			if (client == null)
				client = new HttpClient();
			request = client.GetByteArrayAsync(url);
		}

		// The frame waits for the answer (at most 10 s), so that a run repeats; a failed request
		// reads as empty.
		internal void Wait () {
			try {
				request.Wait(TimeSpan.FromSeconds(10));
			} catch (AggregateException) { }
		}

		byte[] bytes { get { return request.IsCompletedSuccessfully ? request.Result : new byte[0]; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public void LoadImageIntoTexture (Texture2D texture) {
			ImageResult image = ImageResult.FromMemory(bytes);
			texture.width = image.Width;
			texture.height = image.Height;
		}
	}
}
