namespace DevExpress.XtraEditors.Controls {
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.Xml.Serialization;
	using DevExpress.Utils;

	/// <summary>
	/// Determines persistent border styles.
	/// </summary>
	public enum BorderStyles {
		/// <summary>
		/// Specifies that border is disabled.
		/// </summary>
		NoBorder,
		/// <summary>
		/// Specifies that border is simple (single)
		/// </summary>
		Simple,
		/// <summary>
		/// Specifies that border is flat.
		/// </summary>
		Flat,
		/// <summary>
		/// Specifies that border is hot flat (flattened with hot-tracking)
		/// </summary>
		HotFlat,
		/// <summary>
		/// Specifies that border is ultra flat (looks like most common web-border)
		/// </summary>
		UltraFlat,
		/// <summary>
		/// Specifies that border is style3D.
		/// </summary>
		Style3D,
		/// <summary>
		/// Specifies that border is default (for quick swith - explorer like borders support)
		/// </summary>
		Default
		};

	/// <summary>
	/// Determines how much detail an editor view calculates.
	/// </summary>
	public enum DetailLevel {
		/// <summary>
		/// Specifies the minimum detail level.
		/// </summary>
		Minimum,
		/// <summary>
		/// Specifies the full detail level.
		/// </summary>
		Full
	}
}
