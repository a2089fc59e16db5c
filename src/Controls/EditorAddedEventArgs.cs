/*
 * Event data with no fields; the added repository item travels as the event sender.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;

	public class EditorAddedEventArgs : EventArgs {
	}
}
