namespace Plugin {
	/// <summary>
	/// Offerwall ad; its SDK is not built in, so it holds nothing.
	/// </summary>
	public class Offerwall
	{
	}
}
