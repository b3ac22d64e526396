namespace Plugin {
	/// <summary>
	/// Marks an analytics component.
	/// </summary>
	public interface IAnalytics
	{
	}
}
