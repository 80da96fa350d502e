// Stand-in for the ad server on ads.example, not the server itself: an HTTP server on a free port of
// 127.0.0.1, reached as a proxy. It answers the ad request with "ID-vg-CLICK-vg-IMAGE", the image
// with the blank placeholder PNG, and the click request with the link that it was given.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

public sealed class AdServer {
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	public readonly int port;
	public string link;

	public AdServer (string link) {
		this.link = link;
		listener.Start();
		port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(Serve);
	}

	async Task Serve () {
		while (true) {
			using (TcpClient client = await listener.AcceptTcpClientAsync()) {
				try {
					Answer(client.GetStream());
				} catch (IOException) { }
			}
		}
	}

	void Answer (NetworkStream stream) {
		StreamReader reader = new StreamReader(stream);
		// A proxy is asked for the whole URL: "GET http://ads.example/path?query HTTP/1.1".
		Uri url = new Uri(new Uri("http://ads.example/"), reader.ReadLine().Split(' ')[1]);
		while (!string.IsNullOrEmpty(reader.ReadLine())) { }
		byte[] body = null;
		if (url.AbsolutePath == "/md.request.php")
			body = Encoding.UTF8.GetBytes("1-vg-http://ads.example/click?ad=1-vg-http://ads.example/banner.png");
		else if (url.AbsolutePath == "/click" && url.Query.Contains("givelink=1"))
			body = Encoding.UTF8.GetBytes(link);
		else if (url.AbsolutePath == "/banner.png") {
			MemoryStream png = new MemoryStream();
			Assembly.GetExecutingAssembly().GetManifestResourceStream("blank.png").CopyTo(png);
			body = png.ToArray();
		}
		string head = body == null ? "404 Not Found" : "200 OK";
		body = body ?? new byte[0];
		byte[] header = Encoding.ASCII.GetBytes("HTTP/1.1 " + head + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
		stream.Write(header, 0, header.Length);
		stream.Write(body, 0, body.Length);
	}
}
