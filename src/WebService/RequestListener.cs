using System;

namespace Plugin {
	/// <summary>
	/// Callbacks of a web service request: the body on a 2xx answer, else the HTTP status (0 when
	/// there was no answer).
	/// </summary>
	public class RequestListener
	{
		private Action<string> m_succes;
		private Action<int> m_failed;

		public RequestListener(Action<string> succes, Action<int> failed)
		{
			m_succes = succes;
			m_failed = failed;
		}

		public Action<string> Succes {
			get { return m_succes; }
		}

		public Action<int> Failed {
			get { return m_failed; }
		}
	}
}
