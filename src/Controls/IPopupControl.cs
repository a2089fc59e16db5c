namespace DevExpress.XtraEditors.Controls {
	/// <summary>
	/// A popup that an IPopupServiceControl is told about when it shows and closes.
	/// </summary>
	public interface IPopupControl {
	}
}
