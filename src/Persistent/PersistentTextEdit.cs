namespace DevExpress.XtraEditors.Persistent {
	using DevExpress.XtraEditors.Painters;
	using DevExpress.XtraEditors.Repository;

	/// <summary>
	/// The settings of the built-in TextEdit kind, which shows its value as text.
	/// </summary>
	public class PersistentTextEdit : PersistentBaseEdit {
		public override PainterBaseEdit CreatePainter() { return new PainterTextEdit(); }
		public override BaseEdit CreateEditor() { return new TextEdit(this); }
		public override RepositoryItem CreateRepositoryItem() { return new RepositoryItemTextEdit(this); }
	}
}
