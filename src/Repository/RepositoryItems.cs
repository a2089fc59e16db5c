namespace DevExpress.XtraEditors.Repository {
	using System;
	using System.ComponentModel.Design;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Manager;
	using DevExpress.XtraEditors.Persistent;

	/// <summary>
	/// Pool of repository items; adding, removing and renaming go through the message center so the
	/// owner can react.
	/// </summary>
	public class RepositoryItems : XtraArrayList {
		internal void itemNameChanged(object sender, EventArgs e) {
			MessageCenter.RaiseChanged(sender, "Name");
		}
		public RepositoryItem Add(string name) {
			PersistentBaseEdit edit = PersistentManager.CreatePersistent(name);
			return Add(edit);
		}
		public RepositoryItem Add(PersistentBaseEdit pers) { 
			if (pers == null) return null;
			// The settings object creates its own repository item; a null result is not added.
			RepositoryItem item = pers.CreateRepositoryItem();
			if (item != null) {
				base.Add(item);
				item.NameChanged += new EventHandler(itemNameChanged);
				// Setting an empty id raises NameChanged, which lets the owning repository give
				// the item a unique generated name.
				item.IdCore = "";
			}
			return item;
		}
		public bool Remove(int idx) { return idx >= 0 && idx < Count && Remove(this[idx]); }
		public bool Remove(RepositoryItem pci) { 
			// An item still connected to a control, or not in this list, is never removed.
			if (pci == null || IndexOf(pci) < 0 || pci.Links > 0) return false;
			pci.NameChanged -= new EventHandler(itemNameChanged);
			base.Remove(pci);
			return true;
		}
		public new RepositoryItem this[int index]{
			get{
				return base[index] as RepositoryItem;
			}
			set{
				base[index] = value;
			}
		}
		/// <summary>
		/// Returns the first item whose Id matches, or null if none does.
		/// </summary>
		public virtual RepositoryItem this[string name] {
			get {
				for (int i = 0; i < Count; i++) {
					if (this[i].Id == name) return this[i];
				}
				return null;
			}
		}
		public void AddRange(RepositoryItem[] pers) { base.AddRange(pers); }
	}
}
