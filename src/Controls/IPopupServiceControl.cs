namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// A service that an editor's popups hand their window messages and visibility changes to.
	/// </summary>
	public interface IPopupServiceControl {
		bool SetVisibleCore(IntPtr handle, bool newVisible);
		bool WndProc(ref Message m);
		bool IsDummy { get; }
		void UpdateTopMost(IntPtr handle);
		void PopupShowing(IPopupControl popup);
		void PopupClosed(IPopupControl popup);
	}
}
