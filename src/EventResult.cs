using UnityEngine;

namespace Plugin {
	/// <summary>
	/// Event result.
	/// </summary>
	public class EventResult
	{
		private EventTypes m_eventType;
		private IAdvertising m_advertising;

		/// <summary>
		/// Initializes a new instance of the <see cref="Plugin.EventResult"/> class.
		/// </summary>
		/// <param name="eventType">Event type.</param>
		/// <param name="advertising">Advertising.</param>
		public EventResult(EventTypes eventType, IAdvertising advertising) {
			m_eventType = eventType;
			m_advertising = advertising;
		}

		/// <summary>
		/// Gets the type of the event.
		/// </summary>
		/// <value>The type of the event.</value>
		public EventTypes EventType {
			get {
				return m_eventType;
			}
		}

		/// <summary>
		/// Gets the advertising.
		/// </summary>
		/// <value>The advertising.</value>
		public IAdvertising Advertising {
			get {
				return m_advertising;
			}
		}
	}
}
