/*
 * Read-only pair of new and previous values, fixed when the event data is constructed.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;

	public class ValueChangedEventArgs : EventArgs { 
		object val = null, oldVal = null;
		public ValueChangedEventArgs(object v, object ov) { val = v; oldVal = ov; }
		public object Value { get { return val; } }
		public object OldValue { get { return oldVal; } }
	};
}
