/*
 * Static registry of editor kinds, each with an assembly name, a repository item type name, editor
 * and persistent names and a toolbox image. The static constructor fills it once: a built-in text
 * editor entry, entries from an XML list in the system directory, then an image for each; entries
 * that fail are dropped and the list is marked read-only. CreatePersistent looks an editor name up
 * and builds a fresh properties object through reflection.
 */
namespace DevExpress.XtraEditors.Manager {
	using System;
	using System.Xml;
	using System.Drawing;
	using System.Drawing.Design;
	using System.ComponentModel;
	using System.Reflection;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;

	public class PersistentManagerItem {
		internal Image	image = null;
		internal string assembly = null;
		internal string repositoryName = null;
		internal string persistentName = null;
		internal string editorName = null;
		public Image Image { get { return image; } }
		public string Assembly { get { return assembly; } }
		public string RepositoryName { get { return repositoryName; } }
		public string PersistentName { get { return persistentName; } }
		public string EditorName { get { return editorName; } }
		/// <summary>
		/// Any failure, including a type not found in the assembly, yields null instead of an
		/// exception.
		/// </summary>
		public RepositoryItem CreateRepositoryItem() {
			RepositoryItem res = null;
			try {
				System.Reflection.Assembly asm = System.Reflection.Assembly.LoadWithPartialName(Assembly);
				if (asm != null) {
					Type t = asm.GetType(RepositoryName);
					res = System.Activator.CreateInstance(t) as RepositoryItem;
				}
			}
			catch {
				res = null;
			}
			return res;
		}
		public PersistentBaseEdit CreatePersistent() {
			RepositoryItem item = CreateRepositoryItem();
			if (item != null) return item.Properties;
			return null;
		}
	}

	public class PersistentManager {
		static PersistentManagerItems items = new PersistentManagerItems();
		static PersistentManager() {
			PersistentBaseEdit p = null;
			int i = 0;

			PersistentManagerItem item = null;
			item = new PersistentManagerItem();
			if (item != null) {
				item.assembly = "DevExpress.XtraEditors";
				item.repositoryName = "DevExpress.XtraEditors.Repository.RepositoryItemTextEdit";
				item.image = null;
				item.editorName = "TextEdit";
				item.persistentName = "PersistentTextEdit";
				items.Add(item);
			}

			// A missing or unreadable list file is caught below, leaving the built-in entry.
			string fileName = System.Environment.SystemDirectory + "\\DevExpress.XtraEditors.List.Xml";
			XmlTextReader r = null;
			try {
				r = new XmlTextReader(fileName);
				r.XmlResolver = null;
				while (r.Read()) {
					// Only RepositoryItem elements with exactly two attributes count: first the
					// assembly, then the type name.
					if (r.NodeType == XmlNodeType.Element && r.AttributeCount == 2 && r.Name == "RepositoryItem") {
						item = new PersistentManagerItem();
						item.assembly = r[0];
						item.repositoryName = r[1];
						item.image = null;
						try {
							// A null properties object throws on p.ClassName and drops the entry
							// like any other failure.
							p = item.CreatePersistent();
							item.editorName = p.ClassName;
							item.persistentName = p.GetType().ToString();
						} catch { item = null; }
						// The first entry registered for an editor name wins over later ones.
						if (item != null && IndexOf(item.EditorName) < 0) items.Add(item);
					}
				}
			} catch { }
			finally { if (r != null) r.Close(); }
			for (i = 0 ; i < items.Count ; i ++) {
				try {
					p = items[i].CreatePersistent();
					if (p != null) {
						// First image source: the toolbox item type named by a
						// ToolboxItemAttribute on the properties type.
						object [] attrs = p.GetType().GetCustomAttributes(false);
						foreach (Attribute attr in attrs) {
							if (attr != null && attr is ToolboxItemAttribute) {
								Type t = (attr as ToolboxItemAttribute).ToolboxItemType;
								if (t != null) {
									ToolboxItem toolboxItem = System.Activator.CreateInstance(t) as ToolboxItem;
									if (toolboxItem != null) {
										items[i].image = toolboxItem.Bitmap;
									}
								}
							}
						}
						// Fallback: a resource named after the editor's full type name plus .bmp
						// in the editor's assembly.
						if (items[i].image == null) {
							BaseEdit edit = p.CreateEditor();
							Assembly owner = System.Reflection.Assembly.GetAssembly(edit.GetType());
							if (owner != null) {
								string name = edit.GetType().ToString();
								System.IO.Stream s = owner.GetManifestResourceStream(name + ".bmp");
								if (s != null) {
									items[i].image = Image.FromStream(s);
								}
							}
						}
					}
				} catch {
					// Stepping i back re-reads the entry that shifted into this slot after the
					// removal.
					items.RemoveAt(i);
					i --;
				}
			}
			items.ReadOnly = true;
		}
		public static int IndexOf(string name) {
			for (int i = 0 ; i < items.Count ; i ++) {
				if (items[i].EditorName == name) return i;
			}
			return -1;
		}
		public static PersistentManagerItems Items{ get { return items; } }
		public static PersistentBaseEdit CreatePersistent(string name) {
			int idx = PersistentManager.IndexOf(name);
			if (idx == -1) return null;
			return items[idx].CreatePersistent();
		}
	}
}
