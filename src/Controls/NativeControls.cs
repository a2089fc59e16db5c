namespace DevExpress.XtraEditors.Controls {
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing.Drawing2D;
	using DevExpress.Utils;

	/// <summary>
	/// Represents the method that will 
	/// handle the Validate event.
	/// </summary>
	public delegate void ValidateEventHandler(object sender, DevExpress.XtraEditors.Controls.ValidateEventArgs e);

	/// <summary>
	/// represents ValueChanged event delegate
	/// </summary>
	public delegate void ValueChangedEventHandler(object sender, DevExpress.XtraEditors.Controls.ValueChangedEventArgs e);

	/// <summary>
	/// Represents the method that handles the EditorAdded event.
	/// </summary>
	public delegate void EditorAddedEventHandler(object sender, DevExpress.XtraEditors.Controls.EditorAddedEventArgs e);

	/// <summary>
	/// Represents the method that will 
	/// handle the PropertiesChanged event.
	/// </summary>
	public delegate void PropertiesChangedEventHandler(object sender, DevExpress.XtraEditors.Controls.PropertiesChangedEventArgs e);

	/// <summary>
	/// Determines object types for hit test operations and reflect actions in the display  
	/// </summary>
	public enum ObjectType {
		/// <summary>
		/// point coordinates is out the editor bounds
		/// </summary>
		None = -3,
		/// <summary>
		/// point coordinates are in the editing field bounds
		/// </summary>
		Editor = -2,
		/// <summary>
		/// point coordinates are in the popup button bounds 
		/// </summary>
		Popup = -1,
		/// <summary>
		/// point coordinates are in the button button bounds with index [value-0] (for instance Button is 5 means Buttons[5])
		/// </summary>
		Button = 0
	}

	/// <summary>
	/// Represents the method that handles the QueryXPThemeSupport event.
	/// </summary>
	public delegate void QueryXPThemeSupportEventHandler(object sender, DevExpress.XtraEditors.Controls.QueryXPThemeSupportEventArgs e);

}
