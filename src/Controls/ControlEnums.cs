namespace DevExpress.XtraEditors.Controls {
	using System;
	using DevExpress.Utils;

	/// <summary>
	/// Defines inplace edit window types.
	/// </summary>
	public enum InplaceType {
		/// <summary>
		/// Specifies edit without parent window.
		/// </summary>
		Standalone,
		/// <summary>
		/// Specifies edit in the grid window. 
		/// </summary>
		Grid,
		/// <summary>
		/// Specifies in editor bar item edits.  
		/// </summary>
		Bars,
		/// <summary>
		/// Specifies SpreadSheet window edits.
		/// </summary>
		SpreadSheet,
		/// <summary>
		/// Specifies tree list window edits.
		/// </summary>
		TreeList
	}

	/// <summary>
	/// Defines persistent border styles.
	/// </summary>
	public enum PopupBorderStyles {
		/// <summary>
		/// Specifies that border is simple (single)
		/// </summary>
		Single,
		/// <summary>
		/// Specifies that border is styled 3D
		/// </summary>
		Style3D,
		/// <summary>
		/// Specifies that border is flat
		/// </summary>
		Flat,
		/// <summary>
		/// Specifies that border is etched 
		/// </summary>
		Etched
	}
}
