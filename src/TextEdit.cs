namespace DevExpress.XtraEditors {
	/// <summary>
	/// The built-in editor kind: shows its value as text inside its border.
	/// </summary>
	public class TextEdit : BaseEdit {
		public TextEdit(DevExpress.XtraEditors.Persistent.PersistentBaseEdit persistent) : base(persistent) {}
		public TextEdit() : this(null) {}
		protected override void CreateProperties() {
			PropertiesCore = new DevExpress.XtraEditors.Persistent.PersistentTextEdit();
		}
	}
}
