using System.Collections.Generic;

namespace Plugin {
	/// <summary>
	/// An ad network component, as Advertising registers and initialises it.
	/// </summary>
	public interface IAdvertising
	{
		int Id { get; }
		string Key { get; }
		bool Actived { get; set; }

		void Initializate(AdvertisingEvent e, Dictionary<string, object> config);
		void Initializate(AdvertisingEvent e);
		bool isInitializer();
	}
}
