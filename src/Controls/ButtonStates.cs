namespace DevExpress.XtraEditors.Controls {
	/// <summary>
	/// The state an editor or its border is painted in. Normal to Disabled are the five columns of
	/// the table in Borders, in this order; Hover lies past that table.
	/// </summary>
	public enum ButtonStates {
		Normal,
		Hot,
		Pushed,
		Checked,
		Disabled,
		Hover
	}
}
