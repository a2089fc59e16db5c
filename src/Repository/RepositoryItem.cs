/*
 * Component describing one editor configuration: it owns a properties object, forwards every event
 * it declares to that object, and keeps an id used by the repository. IdCore's setter records the
 * previous id in lastName and raises NameChanged, which RepositoryItems turns into a "Name"
 * message for the owning repository to check. When the item is sited, the site name overrides both
 * Id and Name. Links counts connected objects, and while any remain RepositoryItems refuses to
 * remove the item. In design mode every properties change is reported to the component change
 * service.
 */
namespace DevExpress.XtraEditors.Repository {
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using DevExpress.XtraEditors.Persistent;
	using DevExpress.XtraEditors.Controls;

	[ToolboxItem(false), DesignTimeVisible(false)]
	public class RepositoryItem : Component, ISupportInitialize {
		private string id = null;
		internal event EventHandler NameChanged;
		/// <summary>
		/// Set by the constructor or by CreatePropertiesCore; the event accessors and Type all read
		/// it.
		/// </summary>
		protected PersistentBaseEdit PropertiesCore;
		/// <summary>
		/// Objects connected through Connect; their count is exposed as Links.
		/// </summary>
		private System.Collections.ArrayList links;
		/// <summary>
		/// Previous id, kept so a duplicate name can be rolled back.
		/// </summary>
		internal string	lastName = "";
		/// <summary>
		/// Name value used only while the item has neither a site nor an id.
		/// </summary>
		private string	name = "";
		internal void SetProperty(PersistentBaseEdit p) { PropertiesCore = p; }

		/// <summary>
		/// A null prop calls the virtual CreatePropertiesCore, whose override runs before any
		/// derived constructor body, so it must not rely on state set there.
		/// </summary>
		public RepositoryItem(PersistentBaseEdit prop) {
			if (prop == null) CreatePropertiesCore();
			else PropertiesCore = prop;
			// Properties changes reach PropertiesChanged and from there FireChanged.
			Properties.iChanged += new PropertiesChangedEventHandler(PropertiesChanged);
			links = new System.Collections.ArrayList();
		}

		public RepositoryItem() : this(null) {}

		[DefaultValue(""), Browsable(false)]
		public virtual string Name {
			// Lookup order is site name, then id, then the name field; an unsited item with a null
			// id and name "x" returns "x".
			get {
				if (Site != null) return Site.Name;
				return IdCore != null ? IdCore : name;
			}
			set {
				// Null becomes an empty string; inside a repository an empty id is then replaced
				// by a generated one.
				if (value == null) value = string.Empty;
				name = value;
				// A rename goes through IdCore, so the owning repository checks the new name.
				IdCore = value;
			}
		}

		/// <summary>
		/// Opens an update on the properties and announces "Init" on their message center before
		/// BeginInitCore; EndInit runs in reverse, EndInitCore then EndUpdate.
		/// </summary>
		public void BeginInit() {
			if (Properties != null) {
				Properties.BeginUpdate();
				Properties.MessageCenter.RaiseChanged(this, "Init");
			}
			BeginInitCore();
		}
		public void EndInit() {
			EndInitCore();
			if (Properties != null) {
				Properties.EndUpdate();
			}
		}
		protected virtual void BeginInitCore() {}
		protected virtual void EndInitCore() {}

		/// <summary>
		/// Each event is stored on the properties object; with no properties the subscription is
		/// silently dropped.
		/// </summary>
		public event ValueChangedEventHandler ValueChanged { add { if (Properties != null) Properties.ValueChanged += value; } remove { if (Properties != null) Properties.ValueChanged -= value; } }
		public event EventHandler Click { add { if (Properties != null) Properties.Click += value; } remove { if (Properties != null) Properties.Click -= value; } }
		public event ValidateEventHandler Validate { add { if (Properties != null) Properties.Validate += value; } remove { if (Properties != null) Properties.Validate -= value; } }
		public event EventHandler DoubleClick { add { if (Properties != null) Properties.DoubleClick += value; } remove { if (Properties != null) Properties.DoubleClick -= value; } }
		public event DragEventHandler DragDrop { add { if (Properties != null) Properties.DragDrop += value; } remove { if (Properties != null) Properties.DragDrop -= value; } }
		public event DragEventHandler DragEnter { add { if (Properties != null) Properties.DragEnter += value; } remove { if (Properties != null) Properties.DragEnter -= value; } }
		public event System.EventHandler DragLeave { add { if (Properties != null) Properties.DragLeave += value; } remove { if (Properties != null) Properties.DragLeave -= value; } }
		public event DragEventHandler DragOver { add { if (Properties != null) Properties.DragOver += value; } remove { if (Properties != null) Properties.DragOver -= value; } }
		public event System.EventHandler Enter { add { if (Properties != null) Properties.Enter += value; } remove { if (Properties != null) Properties.Enter -= value; } }
		public event GiveFeedbackEventHandler GiveFeedback { add { if (Properties != null) Properties.GiveFeedback += value; } remove { if (Properties != null) Properties.GiveFeedback -= value; } }
		public event HelpEventHandler HelpRequested { add { if (Properties != null) Properties.HelpRequested += value; } remove { if (Properties != null) Properties.HelpRequested -= value; } }
		public event KeyEventHandler KeyDown { add { if (Properties != null) Properties.KeyDown += value; } remove { if (Properties != null) Properties.KeyDown -= value; } }
		public event KeyPressEventHandler KeyPress { add { if (Properties != null) Properties.KeyPress += value; } remove { if (Properties != null) Properties.KeyPress -= value; } }
		public event KeyEventHandler KeyUp { add { if (Properties != null) Properties.KeyUp += value; } remove { if (Properties != null) Properties.KeyUp -= value; } }
		public event System.EventHandler Leave { add { if (Properties != null) Properties.Leave += value; } remove { if (Properties != null) Properties.Leave -= value; } }
		public event MouseEventHandler MouseDown { add { if (Properties != null) Properties.MouseDown += value; } remove { if (Properties != null) Properties.MouseDown -= value; } }
		public event System.EventHandler MouseEnter { add { if (Properties != null) Properties.MouseEnter += value; } remove { if (Properties != null) Properties.MouseEnter -= value; } }
		public event System.EventHandler MouseHover { add { if (Properties != null) Properties.MouseHover += value; } remove { if (Properties != null) Properties.MouseHover -= value; } }
		public event System.EventHandler MouseLeave { add { if (Properties != null) Properties.MouseLeave += value; } remove { if (Properties != null) Properties.MouseLeave -= value; } }
		public event MouseEventHandler MouseMove { add { if (Properties != null) Properties.MouseMove += value; } remove { if (Properties != null) Properties.MouseMove -= value; } }
		public event MouseEventHandler MouseUp { add { if (Properties != null) Properties.MouseUp += value; } remove { if (Properties != null) Properties.MouseUp -= value; } }
		public event MouseEventHandler MouseWheel { add { if (Properties != null) Properties.MouseWheel += value; } remove { if (Properties != null) Properties.MouseWheel -= value; } }
		public event QueryContinueDragEventHandler QueryContinueDrag { add { if (Properties != null) Properties.QueryContinueDrag += value; } remove { if (Properties != null) Properties.QueryContinueDrag -= value; } }

		[Browsable(true), Category("Appearance"), TypeConverter(typeof(ExpandableObjectConverter)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PersistentBaseEdit Properties { get { return PropertiesCore; } }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Id { get { return IdCore; } }
		/// <summary>
		/// A sited item reports its site name, so the stored id has no effect on what Id returns
		/// while sited.
		/// </summary>
		internal string IdCore {
			get { 
				if (Site != null && Site.Name != null) return Site.Name;
				return id; 
			}
			set {
				// Only a real change records lastName and raises NameChanged, so assigning the
				// same value twice notifies once.
				if (id != value) {
					lastName = id; 
					id = value;
					if (NameChanged != null) NameChanged(this, new EventArgs());
				}
			}
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Type { 
			// ClassName of the properties, or "" without them; the repository uses it as the
			// prefix of generated names.
			get {
				if (PropertiesCore == null) return "";
				return PropertiesCore.ClassName;
			} 
		}


		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Links { get { return links.Count; } }
		/// <summary>
		/// Refuses a connector already in the list, matched by Equals, and returns false;
		/// Disconnect likewise returns false for one not present.
		/// </summary>
		public bool Connect(object connector) { 
			if (links.IndexOf(connector) >= 0) return false;
			links.Add(connector);
			return true;
		}
		public bool Disconnect(object disconnector) { 
			if (links.IndexOf(disconnector) < 0) return false;
			links.Remove(disconnector);
			return true;
		}

		/// <summary>
		/// Outside design mode nothing happens; inside, the change service is told the whole
		/// component changed, with no member or values.
		/// </summary>
		protected virtual void FireChanged() {
			if (DesignMode) {
				IComponentChangeService changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				if (changeService != null) {
					changeService.OnComponentChanged(this, null, null, null);
				}
			}
		}

		protected virtual void PropertiesChanged(object sender, PropertiesChangedEventArgs e) { FireChanged(); }
		/// <summary>
		/// Default properties object; an override can supply another kind.
		/// </summary>
		protected virtual void CreatePropertiesCore() { PropertiesCore = new PersistentBaseEdit(); }
	}
}
