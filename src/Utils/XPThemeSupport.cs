namespace DevExpress.Utils {
	/// <summary>
	/// Whether themed native painting may be used: Default allows it where the system offers
	/// themes, None turns it off.
	/// </summary>
	public enum XPThemeSupport {
		Default,
		None
	}
}
