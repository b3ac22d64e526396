using System;
using System.Net.Http;
using UnityEngine;

namespace Plugin {
	/// <summary>
	/// An asynchronous GET of WebService.URL plus a path; the listener is called back on the
	/// thread that called execute.
	/// </summary>
	public abstract class Request
	{
		private static readonly HttpClient s_client = new HttpClient();

		private string m_path;
		private RequestListener m_listener;

		protected Request(string path, RequestListener listener)
		{
			m_path = path;
			m_listener = listener;
		}

		public async void execute()
		{
			string body = null;
			int code = 0;
			try {
				using (var response = await s_client.GetAsync(WebService.URL + m_path)) {
					code = (int)response.StatusCode;
					if (response.IsSuccessStatusCode) {
						body = await response.Content.ReadAsStringAsync();
					}
				}
			} catch (Exception e) {
				Debug.Log("Request::execute() > " + m_path + " : " + e.Message);
			}

			if (body != null) {
				if (m_listener.Succes != null) m_listener.Succes(body);
			} else if (m_listener.Failed != null) {
				m_listener.Failed(code);
			}
		}
	}

	/// <summary>
	/// Asks for the ads config: an "item" entry per network Key.
	/// </summary>
	public class RequestAds : Request
	{
		public RequestAds(RequestListener listener) : base("/ads", listener) {}
	}

	/// <summary>
	/// Asks for the priorities (PRIORIDAD) for the given id.
	/// </summary>
	public class RequestPriority : Request
	{
		public RequestPriority(int id, RequestListener listener) : base("/priority?id=" + id, listener) {}
	}

	/// <summary>
	/// Reports an install to the web service; the query tells which network tracked it.
	/// </summary>
	public class RequestInitializateTracking : Request
	{
		public RequestInitializateTracking(string query, RequestListener listener) : base("/tracking?" + query, listener) {}
	}
}
