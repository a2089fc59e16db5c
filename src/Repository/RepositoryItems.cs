/*
 * Typed list of repository items that ties each added item's NameChanged to a "Name" message on
 * the list's message center and refuses to remove items that still have links.
 */
namespace DevExpress.XtraEditors.Repository {
	using System;
	using System.ComponentModel.Design;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Manager;
	using DevExpress.XtraEditors.Persistent;

	public class RepositoryItems : XtraArrayList {
		internal void ItemNameChanged(object sender, EventArgs e) {
			MessageCenter.RaiseChanged(sender, "Name");
		}
		/// <summary>
		/// The name is an editor name from PersistentManager; an unknown name yields null.
		/// </summary>
		public RepositoryItem Add(string name) {
			return Add(PersistentManager.CreatePersistent(name));
		}
		public RepositoryItem Add(PersistentBaseEdit pers) { 
			if (pers == null) return null;
			RepositoryItem item = pers.CreateRepositoryItem();
			if (item != null) {
				base.Add(item);
				// Subscribing before assigning "" means the change from the initial null id raises
				// a "Name" message, which lets the repository generate a name.
				item.NameChanged += new EventHandler(ItemNameChanged);
				item.IdCore = "";
			}
			return item;
		}
		public bool Remove(int idx) { return idx >= 0 && idx < Count && Remove(this[idx]); }
		public bool Remove(RepositoryItem item) { 
			if (item == null || IndexOf(item) < 0 || item.Links > 0) return false;
			item.NameChanged -= new EventHandler(ItemNameChanged);
			base.Remove(item);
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
		public virtual RepositoryItem this[string name] {
			get {
				for (int i = 0; i < Count; i++) {
					if (this[i].Id == name) return this[i];
				}
				return null;
			}
		}
		/// <summary>
		/// Goes straight through the base list, so these items are not hooked to NameChanged.
		/// </summary>
		public void AddRange(RepositoryItem[] items) { base.AddRange(items); }
	}
}
