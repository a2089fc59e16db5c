/*
 * Value-change data plus a Cancel flag that stays false until a handler sets it.
 */
namespace DevExpress.XtraEditors.Controls {
	public class ValidateEventArgs : ValueChangedEventArgs { 
		public bool Cancel = false;
		public ValidateEventArgs(object v, object ov) : base(v, ov) { }
	};
}
