namespace Plugin {
	/// <summary>
	/// Banner position; cast to AdPosition, so the order must stay the same.
	/// </summary>
	public enum BannerPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
