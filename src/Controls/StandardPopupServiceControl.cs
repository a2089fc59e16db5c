/*
 * A do-nothing popup service: SetVisibleCore and WndProc report false, the notification methods
 * have empty bodies, and IsDummy returns true to mark it as the empty implementation.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Windows.Forms;

	public class StandardPopupServiceControl : IPopupServiceControl {
		bool IPopupServiceControl.SetVisibleCore(IntPtr handle, bool newVisible) { return false; }
		bool IPopupServiceControl.WndProc(ref Message m) { return false; }
		bool IPopupServiceControl.IsDummy { get { return true; } }
		void IPopupServiceControl.UpdateTopMost(IntPtr handle) { }
		void IPopupServiceControl.PopupShowing(IPopupControl popup) {}
		void IPopupServiceControl.PopupClosed(IPopupControl popup) {}
	}
}
