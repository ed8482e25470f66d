// Stand-in for the game's ad server: answers the three requests that LoadImage makes
// (getAdImg: a blank placeholder PNG, getAdPs: the link, getAdStatus: the status) on a
// loopback port. Arguments: port, link, and status ("yes" unless given).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public static class AdServer {

	static void Main (string[] args) {
		Start (int.Parse (args [0]), args [1], args.Length > 2 ? args [2] : "yes");
		Console.WriteLine ("ad server on http://127.0.0.1:" + args [0]);
		Thread.Sleep (Timeout.Infinite);
	}

	public static HttpListener Start (int port, string link, string status) {
		var image = File.ReadAllBytes (Path.Combine (AppContext.BaseDirectory, "ad.png"));
		var listener = new HttpListener ();
		listener.Prefixes.Add ("http://127.0.0.1:" + port + "/unity-ads/api/");
		listener.Start ();
		new Thread (() => {
			while (true) {
				HttpListenerContext c;
				try {
					c = listener.GetContext ();
				} catch (Exception) {
					return;
				}
				var path = c.Request.Url.AbsolutePath;
				var body = path.EndsWith ("/getAdImg") ? image : path.EndsWith ("/getAdPs") ? Encoding.UTF8.GetBytes (link)
					: path.EndsWith ("/getAdStatus") ? Encoding.UTF8.GetBytes (status) : null;
				if (body == null) c.Response.StatusCode = 404;
				else c.Response.OutputStream.Write (body);
				c.Response.Close ();
			}
		}) { IsBackground = true }.Start ();
		return listener;
	}
}
