// Stand-in for the studio's analytics server, where MGAnalytics sends its events. It listens on
// 127.0.0.1 at the port given on its command line, prints the full URL of each request and
// answers each GET with "ok". The game reaches it as an HTTP proxy (http_proxy), so a request
// line may hold the absolute URL as well as a path.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

var listener = new TcpListener (IPAddress.Loopback, int.Parse (args [0]));
listener.Start ();
Console.WriteLine ("Analytics server on 127.0.0.1:" + args [0]);
while (true) {
	var client = await listener.AcceptTcpClientAsync ();
	_ = Task.Run (() => Answer (client));
}

static async Task Answer (TcpClient client)
{
	using (client) {
		var stream = client.GetStream ();
		var reader = new StreamReader (stream, Encoding.ASCII);
		string[] request = ((await reader.ReadLineAsync ()) ?? "").Split (' ');
		string host = "", line;
		while (!string.IsNullOrEmpty (line = await reader.ReadLineAsync ()))
			if (line.StartsWith ("Host:", StringComparison.OrdinalIgnoreCase)) host = line.Substring (5).Trim ();
		if (request.Length < 2) return;
		string url = request [1].StartsWith ("/") ? "http://" + host + request [1] : request [1];
		Console.WriteLine (request [0] + " " + url);
		bool get = request [0] == "GET";
		string status = get ? "200 OK" : "405 Method Not Allowed", body = get ? "ok" : "";
		byte[] answer = Encoding.ASCII.GetBytes ("HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
		await stream.WriteAsync (answer);
	}
}
