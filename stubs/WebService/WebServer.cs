// Stand-in for the plug-in's configuration web service: answers GET /NAME with the file NAME.json of a folder, 404 otherwise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs
{
	/// <summary>
	/// HTTP server on 127.0.0.1 at a free port; prints and records each request line with its query.
	/// </summary>
	public class WebServer : IDisposable
	{
		private readonly HttpListener m_listener = new HttpListener();
		private readonly string m_folder;

		/// <summary>
		/// Base address, without a trailing slash, for WebService.URL.
		/// </summary>
		public readonly string URL;

		/// <summary>
		/// Path and query of every request received, in order.
		/// </summary>
		public readonly List<string> Requests = new List<string>();

		public WebServer(string folder)
		{
			m_folder = folder;
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			URL = "http://127.0.0.1:" + port;
			m_listener.Prefixes.Add(URL + "/");
			m_listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		private void Serve()
		{
			while (m_listener.IsListening) {
				HttpListenerContext context;
				try {
					context = m_listener.GetContext();
				} catch (Exception) {
					return;
				}
				string line = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery;
				Console.WriteLine("[WebServer] " + line);
				lock (Requests) Requests.Add(context.Request.Url.PathAndQuery);

				string name = context.Request.Url.AbsolutePath.Trim('/');
				string file = Path.Combine(m_folder, name + ".json");
				bool found = context.Request.HttpMethod == "GET" && name.Length > 0
					&& name.IndexOfAny(new[] { '/', '\\', '.' }) < 0 && File.Exists(file);
				byte[] body = Encoding.UTF8.GetBytes(found ? File.ReadAllText(file) : "Not Found");
				context.Response.StatusCode = found ? 200 : 404;
				context.Response.ContentType = found ? "application/json" : "text/plain";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		public void Dispose()
		{
			m_listener.Close();
		}
	}
}
