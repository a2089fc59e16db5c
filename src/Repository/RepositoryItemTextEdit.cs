namespace DevExpress.XtraEditors.Repository {
	using DevExpress.XtraEditors.Persistent;

	/// <summary>
	/// A repository item of the built-in TextEdit kind.
	/// </summary>
	public class RepositoryItemTextEdit : RepositoryItem {
		public RepositoryItemTextEdit(PersistentBaseEdit prop) : base(prop) {}
		public RepositoryItemTextEdit() : this(null) {}
		protected override void CreatePropertiesCore() { PropertiesCore = new PersistentTextEdit(); }
	}
}
