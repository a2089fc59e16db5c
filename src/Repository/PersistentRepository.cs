/*
 * Component that owns a RepositoryItems list and listens to its message center. On "Insert"
 * messages it adds the item to its container and raises EditorAdded; on "Remove" it takes the item
 * out of the container; on "Name" it gives an empty name a generated one and reverts a duplicate
 * to the item's previous name. Messages whose sender is not a RepositoryItem, such as list-level
 * ones, are ignored.
 */
namespace DevExpress.XtraEditors.Repository {
	using System;
	using System.ComponentModel;
	using System.Drawing.Design;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Repository;

	public class PersistentRepository : Component {
		public event EditorAddedEventHandler EditorAdded;
		RepositoryItems items;

		/// <summary>
		/// Walks backward so removals do not shift the indexes still to visit; each item is
		/// disposed after the removal attempt.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				for (int i = Items.Count - 1; i >= 0; i --) {
					RepositoryItem item = Items[i];
					Items.Remove(i);
					item.Dispose();
					item = null;
				}
			}
			base.Dispose(disposing);
		}
		[Editor("DevExpress.XtraEditors.Design.RepositoryItemsEditor, DevExpress.XtraEditors.Design", typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public RepositoryItems Items { get { return items; } }

		bool CheckDuplicateItemName(RepositoryItem item) { return item != null && CheckDuplicateItemName(item, item.Id); }
		bool CheckDuplicateItemName(RepositoryItem item, string name) {
			for (int i = 0; i < Items.Count; i++) {
				if (Items[i] != item && Items[i].Id == name) return true;
			}
			return false;
		}

		/// <summary>
		/// Appends 1, 2, ... to the item's Type until no other item has that Id; with TextEdit1 and
		/// TextEdit2 taken, a TextEdit item gets TextEdit3.
		/// </summary>
		string ResetItemName(RepositoryItem item) {
			string res = "";
			int i = 1;
			while (true) {
				res = item.Type + i;
				if (CheckDuplicateItemName(item, res)) i++;
				else break;
			}
			return res;
		}

		void RaiseEditorAdded(RepositoryItem ri) { if (EditorAdded != null) EditorAdded(ri, new EditorAddedEventArgs()); }

		void ItemsChanged(object sender, PropertiesChangedEventArgs e) {
			for (int i = 0; i < e.Messages.Count; i++) {
				RepositoryItem item = e.Messages[i].Sender as RepositoryItem;
				if (item != null) {
					if (e.Messages[i].Name == "Insert") {
						if (Container != null) Container.Add(item);
						RaiseEditorAdded(item);
					}
					if (e.Messages[i].Name == "Remove") {
						if (Container != null) Container.Remove(item);
					}

					if (e.Messages[i].Name == "Name") {
						if (item.Id == null || item.Id == "") item.IdCore = ResetItemName(item);
						else {
							// Restoring lastName goes through IdCore again, which raises another
							// "Name" message.
							if (CheckDuplicateItemName(item))
								item.IdCore = item.lastName;
						}
					}
				}
			}
		}

		void InitializeComponent() {
			items = new RepositoryItems();
			Items.MessageCenter.Changed += new PropertiesChangedEventHandler(ItemsChanged);
		}

		public PersistentRepository()	{
			InitializeComponent();
		}

	}
}
