/*
 * A Windows Forms editor control keeps its edit value itself, while its settings, public events,
 * painter and view info come from a separate settings object reached through Properties. Mouse,
 * focus and settings-change handlers all end in RefreshViewInfo, which copies settings into the
 * view info, recalculates layout, may adjust height and invalidates a changed region or the whole
 * control. OnPaint then draws that stored view info through the painter. Focus gain records
 * oldEditValue, and focus loss runs validation that can roll EditValue back to it.
 * InitializeComponent builds the settings object during construction, and assigning Properties
 * later rewires its three callbacks and rebuilds the painter and view info.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace DevExpress.XtraEditors {
	[ToolboxItem(false)]
	public class BaseEdit : Control, ISupportInitialize{
		/// <summary>
		/// Shared by every instance; each constructor takes the current value and increments it, so
		/// the first edit gets id 0 and the second gets 1.
		/// </summary>
		private static int idCounter = 0;
		/// <summary>
		/// parentPersistent is stored before InitializeComponent runs because that method reads it
		/// to choose between copying those settings and applying defaults. InitializeComponent is
		/// virtual, so an override runs before a derived constructor's body.
		/// </summary>
		public BaseEdit(DevExpress.XtraEditors.Persistent.PersistentBaseEdit persistent) {
			id = idCounter++;
			beginInitCount = 0;
			parentPersistent = persistent;
			InitializeComponent();
		}

		/// <summary>
		/// With no settings object to copy, InitializeComponent falls back to
		/// SetupDefaultProperties.
		/// </summary>
		public BaseEdit() : this(null){}
		/// <summary>
		/// Detaches the three internal handlers, so the settings object stops holding delegates
		/// that point at this control.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				Properties.BeginUpdate();
				Properties.iChanged -= new DevExpress.XtraEditors.Controls.PropertiesChangedEventHandler(PropertiesChanged);
				Properties.iValueChanged -= new DevExpress.XtraEditors.Controls.ValueChangedEventHandler(ValChanged);
				Properties.iValidate -= new DevExpress.XtraEditors.Controls.ValidateEventHandler(ValidateCore);
			}
			base.Dispose( disposing );
		}
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated (e);
			// This Graphics object lives as long as the handle and is used only to measure auto
			// height; it is disposed when the handle is destroyed.
			innerGraphics = CreateGraphics();
		}
		protected override void OnHandleDestroyed(EventArgs e) {
			base.OnHandleDestroyed (e);
			if(innerGraphics != null) innerGraphics.Dispose();
			// Cleared so that CheckAutoHeight skips measuring until a new handle brings a new
			// Graphics.
			innerGraphics = null;
		}
		/// <summary>
		/// Null while the control has no window handle; CheckAutoHeight then returns the current
		/// Height unchanged.
		/// </summary>
		protected Graphics innerGraphics = null;
		private int id = 0;
		/// <summary>
		/// Counts the releases in the current click series. OnMouseDown resets it once the series
		/// window has expired, and OnMouseUp increments it and sets it back to 0 after the second
		/// release.
		/// </summary>
		protected int mouseClicks = 0;
		/// <summary>
		/// Compared with Environment.TickCount both in OnMouseDown, to decide whether a new series
		/// starts, and in RaiseClicks, to time the release.
		/// </summary>
		private long lastMouseDownTime = 0;
		private Point lastMouseDownPosition = new Point();
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ContextMenu ContextMenu {
			get {
				return Properties.ContextMenu;
			}
			set {
				Properties.ContextMenu = value;
			}
		}
		/// <summary>
		/// Empty hook for subclasses. RaiseClicks calls it with a click count of 1 or 2 only when
		/// the release falls inside the time and distance window.
		/// </summary>
		protected virtual void Clicks(MouseEventArgs e) {
		}
		/// <summary>
		/// The time limit is DoubleClickTime / (3 - min(clicks, 2)). For example, with
		/// DoubleClickTime 500 ms, a first release must come within 250 ms of the series start and
		/// a second within 500 ms. The cursor must also lie strictly within DoubleClickSize of the
		/// last press on both axes, otherwise Clicks is not called.
		/// </summary>
		private void RaiseClicks(int clicks) {
			Point pt = PointToClient(Control.MousePosition);
			int dt = (int)(Environment.TickCount - lastMouseDownTime);
			if( dt <= SystemInformation.DoubleClickTime / (3 - Math.Min(clicks, 2)) &&
				Math.Abs(pt.X - lastMouseDownPosition.X) < SystemInformation.DoubleClickSize.Width && 
				Math.Abs(pt.Y - lastMouseDownPosition.Y) < SystemInformation.DoubleClickSize.Height )
				Clicks(new MouseEventArgs(Control.MouseButtons, clicks, pt.X, pt.Y, 0));
		}
		/// <summary>
		/// When true, OnMouseDown does not capture the mouse; OnMouseUp still sets Capture to
		/// false.
		/// </summary>
		protected bool noMouseCapture = false;
		/// <summary>
		/// Empty virtual hooks here; the edits that use them supply the behaviour.
		/// </summary>
		public virtual void Reset() {
		}
		public virtual void SelectAll() {
		}
		/// <summary>
		/// Only stored and returned by this class.
		/// </summary>
		Controls.IPopupServiceControl serviceObject = null;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public Controls.IPopupServiceControl ServiceObject { 
			get { return serviceObject; } 
			set { serviceObject = value; } 
		}
		#region Events
		/// <summary>
		/// Every event in this region adds and removes its handler on the current settings object,
		/// and does nothing while Properties is null. Handlers added before Properties is replaced
		/// stay on the old settings object. These declarations hide Control's events of the same
		/// names, so code holding a Control reference subscribes to the base events, which the base
		/// On* methods raise.
		/// </summary>
		public event DevExpress.XtraEditors.Controls.ValueChangedEventHandler ValueChanged {
			add { if(Properties != null) Properties.ValueChanged += value; }
			remove { if(Properties != null) Properties.ValueChanged -= value; }
		}
		public event EventHandler Click {
			add { if(Properties != null) Properties.Click += value; }
			remove { if(Properties != null) Properties.Click -= value; }
		}
		public event DevExpress.XtraEditors.Controls.ValidateEventHandler Validate {
			add { if(Properties != null) Properties.Validate += value; }
			remove { if(Properties != null) Properties.Validate -= value; }
		}
		public event EventHandler DoubleClick {
			add { if(Properties != null) Properties.DoubleClick += value; }
			remove { if(Properties != null) Properties.DoubleClick -= value; }
		}
		public event DragEventHandler DragDrop {
			add { if(Properties != null) Properties.DragDrop += value; }
			remove { if(Properties != null) Properties.DragDrop -= value; }
		}
		public event DragEventHandler DragEnter {
			add { if(Properties != null) Properties.DragEnter += value; }
			remove { if(Properties != null) Properties.DragEnter -= value; }
		}
		public event EventHandler DragLeave {
			add { if(Properties != null) Properties.DragLeave += value; }
			remove { if(Properties != null) Properties.DragLeave -= value; }
		}
		public event DragEventHandler DragOver {
			add { if(Properties != null) Properties.DragOver += value; }
			remove { if(Properties != null) Properties.DragOver -= value; }
		}
		public event EventHandler Enter {
			add { if(Properties != null) Properties.Enter += value; }
			remove { if(Properties != null) Properties.Enter -= value; }
		}
		public event GiveFeedbackEventHandler GiveFeedback {
			add { if(Properties != null) Properties.GiveFeedback += value; }
			remove { if(Properties != null) Properties.GiveFeedback -= value; }
		}
		public event HelpEventHandler HelpRequested {
			add { if(Properties != null) Properties.HelpRequested += value; }
			remove { if(Properties != null) Properties.HelpRequested -= value; }
		}
		public event KeyEventHandler KeyDown {
			add { if(Properties != null) Properties.KeyDown += value; }
			remove { if(Properties != null) Properties.KeyDown -= value; }
		}
		public event KeyPressEventHandler KeyPress {
			add { if(Properties != null) Properties.KeyPress += value; }
			remove { if(Properties != null) Properties.KeyPress -= value; }
		}
		public event KeyEventHandler KeyUp {
			add { if(Properties != null) Properties.KeyUp += value; }
			remove { if(Properties != null) Properties.KeyUp -= value; }
		}
		public event EventHandler Leave {
			add { if(Properties != null) Properties.Leave += value; }
			remove { if(Properties != null) Properties.Leave -= value; }
		}
		public event MouseEventHandler MouseDown {
			add { if(Properties != null) Properties.MouseDown += value; }
			remove { if(Properties != null) Properties.MouseDown -= value; }
		}
		public event EventHandler MouseEnter {
			add { if(Properties != null) Properties.MouseEnter += value; }
			remove { if(Properties != null) Properties.MouseEnter -= value; }
		}
		public event EventHandler MouseHover {
			add { if(Properties != null) Properties.MouseHover += value; }
			remove { if(Properties != null) Properties.MouseHover -= value; }
		}
		public event EventHandler MouseLeave {
			add { if(Properties != null) Properties.MouseLeave += value; }
			remove { if(Properties != null) Properties.MouseLeave -= value; }
		}
		public event MouseEventHandler MouseMove {
			add { if(Properties != null) Properties.MouseMove += value; }
			remove { if(Properties != null) Properties.MouseMove -= value; }
		}
		public event MouseEventHandler MouseUp {
			add { if(Properties != null) Properties.MouseUp += value; }
			remove { if(Properties != null) Properties.MouseUp -= value; }
		}
		public event MouseEventHandler MouseWheel {
			add { if(Properties != null) Properties.MouseWheel += value; }
			remove { if(Properties != null) Properties.MouseWheel -= value; }
		}
		public event QueryContinueDragEventHandler QueryContinueDrag {
			add { if(Properties != null) Properties.QueryContinueDrag += value; }
			remove { if(Properties != null) Properties.QueryContinueDrag -= value; }
		}
		/// <summary>
		/// Returns true only when IsModified is set, after passing the current and saved values
		/// straight to ValidateCore. It does not go through RaiseValidate and does not clear
		/// IsModified.
		/// </summary>
		public virtual bool DoValidate() {
			if(IsModified) {
				ValidateCore(this, new DevExpress.XtraEditors.Controls.ValidateEventArgs(editValue, oldEditValue));
				return true;
			}
			return false;
		}
		/// <summary>
		/// Raised by the IsModified setter only on a false-to-true change.
		/// </summary>
		event EventHandler modifiedHandler = null;
		public event EventHandler Modified { add { modifiedHandler += value; } remove { modifiedHandler -= value; } }
		#endregion

		/// <summary>
		/// Hides Control.Enabled rather than overriding it. The getter prefers the settings object,
		/// and the setter writes both values. PropertiesChanged copies the settings value back when
		/// an "Enabled" message arrives.
		/// </summary>
		public bool Enabled {
			get {
				if(Properties != null) return Properties.Enabled;
				return base.Enabled;
			}
			set {
				if(Properties != null) Properties.Enabled = value;
				base.Enabled = value;
			}
		}
		/// <summary>
		/// The appearance overrides below only hide these properties from the property grid and
		/// from designer serialization; their values still come from and go to the base control.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor {
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Font Font {
			get { return base.Font; }
			set { base.Font = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color ForeColor {
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage {
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Windows.Forms.BindingManagerBase BindingManager {
			get {
				if(DataBindings["EditValue"] == null) return null;
				return DataBindings["EditValue"].BindingManagerBase;
			}
		}
		[Bindable(false), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override string Text {
			get { return GetDisplayText(); }
			set { EditValue = ConvertDisplayTextToEditValue(value); }
		}

		#region EditValue
		event EventHandler editValueChangedHandler = null;
		[Browsable(false)]
		public event EventHandler EditValueChanged { add { editValueChangedHandler += value; } remove { editValueChangedHandler -= value; } }
		[Bindable(true), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object EditValue {
			get { return editValue; }
			set {
				if(editValue == null || !editValue.Equals(value)) {
					object ov = editValue;
					editValue = value;
					RaiseValueChanged(editValue, ov);
				}
			}
		}
		/// <summary>
		/// In this class it returns the text unchanged, so setting Text stores a string as
		/// EditValue until a subclass parses it.
		/// </summary>
		protected virtual object ConvertDisplayTextToEditValue(string str) {
			return str;
		}
		protected object editValue;
		#endregion

		/// <summary>
		/// Synthesises a single-click press. defectiveMouse is true only during the OnMouseDown
		/// call. OnMouseDown still records the real cursor position for click detection, not
		/// mousePos.
		/// </summary>
		public void SendMouse(Point mousePos, MouseButtons buttons) {
			MouseEventArgs e = new MouseEventArgs(buttons, 1, mousePos.X, mousePos.Y, 0);
			defectiveMouse = true;
			OnMouseDown(e);
			defectiveMouse = false;
		}
		/// <summary>
		/// Calls the On* override directly, so IsInputKey and window message processing are
		/// bypassed while the settings object still receives the event.
		/// </summary>
		public virtual void SendKey(KeyEventArgs e) {
			OnKeyDown(e);
		}
		public virtual void SendKey(KeyPressEventArgs e) {
			OnKeyPress(e);
		}
		protected bool defectiveMouse = false;
		/// <summary>
		/// Holds Keys values that IsNeededKey matches; InitializeComponent leaves it empty.
		/// </summary>
		protected System.Collections.ArrayList neededKeys;

		/// <summary>
		/// Starts as Standalone. The Bars value changes how OnMouseDown treats focus.
		/// </summary>
		protected DevExpress.XtraEditors.Controls.InplaceType inplaceType;
		private System.ComponentModel.Design.IComponentChangeService changeService;
		/// <summary>
		/// GetService resolves through the current site. The first lookup must therefore happen
		/// before base.Site changes, to unhook from the old designer's change service. The second
		/// lookup, after the change, hooks the new one. When the site is cleared, the second lookup
		/// finds no service and nothing is hooked.
		/// </summary>
		public override System.ComponentModel.ISite Site {
			get { return base.Site; }
			set {
				changeService = (System.ComponentModel.Design.IComponentChangeService)GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
				if (changeService != null) {
					changeService.ComponentChanged -= new System.ComponentModel.Design.ComponentChangedEventHandler(OnComponentChanged);
					changeService.ComponentChanging -= new System.ComponentModel.Design.ComponentChangingEventHandler(OnComponentChanging);
					changeService.ComponentAdded -= new System.ComponentModel.Design.ComponentEventHandler(OnComponentAdded);
					changeService.ComponentAdding -= new System.ComponentModel.Design.ComponentEventHandler(OnComponentAdding);
					changeService.ComponentRemoved -= new System.ComponentModel.Design.ComponentEventHandler(OnComponentRemoved);
					changeService.ComponentRemoving -= new System.ComponentModel.Design.ComponentEventHandler(OnComponentRemoving);
					changeService.ComponentRename -= new System.ComponentModel.Design.ComponentRenameEventHandler(OnComponentRename);
				}
				base.Site = value;
				changeService = (System.ComponentModel.Design.IComponentChangeService)GetService(typeof(System.ComponentModel.Design.IComponentChangeService));
				if (changeService != null) {
					changeService.ComponentChanged += new System.ComponentModel.Design.ComponentChangedEventHandler(OnComponentChanged);
					changeService.ComponentChanging += new System.ComponentModel.Design.ComponentChangingEventHandler(OnComponentChanging);
					changeService.ComponentAdded += new System.ComponentModel.Design.ComponentEventHandler(OnComponentAdded);
					changeService.ComponentAdding += new System.ComponentModel.Design.ComponentEventHandler(OnComponentAdding);
					changeService.ComponentRemoved += new System.ComponentModel.Design.ComponentEventHandler(OnComponentRemoved);
					changeService.ComponentRemoving += new System.ComponentModel.Design.ComponentEventHandler(OnComponentRemoving);
					changeService.ComponentRename += new System.ComponentModel.Design.ComponentRenameEventHandler(OnComponentRename);
				}
			}
		}
		#region debug
		/// <summary>
		/// Each designer change notification is forwarded with its event name to OnUserChange,
		/// which is empty here.
		/// </summary>
		protected virtual void OnComponentChanged(object sender, System.ComponentModel.Design.ComponentChangedEventArgs ce) {
			OnUserChange("OnComponentChanged", ce);
		}
		protected virtual void OnComponentChanging(object sender, System.ComponentModel.Design.ComponentChangingEventArgs ce) {
			OnUserChange("OnComponentChanging", ce);
		}
		protected virtual void OnComponentAdded(object sender, System.ComponentModel.Design.ComponentEventArgs ce) {
			OnUserChange("OnComponentAdded", ce);
		}
		protected virtual void OnComponentAdding(object sender, System.ComponentModel.Design.ComponentEventArgs ce) {
			OnUserChange("OnComponentAdding", ce);
		}
		protected virtual void OnComponentRemoved(object sender, System.ComponentModel.Design.ComponentEventArgs ce) {
			OnUserChange("OnComponentRemoved", ce);
		}
		protected virtual void OnComponentRemoving(object sender, System.ComponentModel.Design.ComponentEventArgs ce) {
			OnUserChange("OnComponentRemoving", ce);
		}
		protected virtual void OnComponentRename(object sender, System.ComponentModel.Design.ComponentRenameEventArgs ce) {
			OnUserChange("OnComponentRename", ce);
		}
		protected virtual void OnUserChange(string eventName, object eventArgs) {
		}
	#endregion

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool IsModified { 
			get { return isModified; } 
			set {
				if(isModified != value) {
					isModified = value;
					if(isModified && modifiedHandler != null) modifiedHandler(this, new EventArgs());
				}
			}
		}
		bool isModified = false;
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsFocused { get { return ContainsFocus; } }

		/// <summary>
		/// Answers from the view info as of its last Calc, so it reflects the last refresh, not the
		/// current bounds.
		/// </summary>
		public DevExpress.XtraEditors.Controls.ObjectType HitTestInfo(int x, int y) {
			return viewInfo.HitTestInfo(x, y);
		}
		public DevExpress.XtraEditors.Controls.ObjectType HitTestInfo(Point pt) {
			return HitTestInfo(pt.X, pt.Y);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public DevExpress.XtraEditors.Controls.InplaceType InplaceType {
			get { return inplaceType; }
			set {
				if(inplaceType != value) {
					inplaceType = value;
				}
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsNeedFocus { get { return false; } }

		#region ISupportInitialize Members

		/// <summary>
		/// Counts BeginInit calls over the control's life; EndInitCore does not decrement it.
		/// </summary>
		protected virtual void BeginInitCore() {
			beginInitCount++;
		}
		protected virtual void EndInitCore() {
		}
		bool initInProgress = false;
		/// <summary>
		/// The flag is a plain bool rather than a depth counter, so with nested pairs the inner
		/// EndInit already clears it. The "Init" message is raised inside the update that EndInit
		/// closes.
		/// </summary>
		public void BeginInit(){
			initInProgress = true;
			if(Properties != null) {
				Properties.BeginUpdate();
				Properties.MessageCenter.RaiseChanged(this, "Init");
			}
			BeginInitCore();
		}
		/// <summary>
		/// initInProgress is cleared before EndUpdate, so messages released by EndUpdate reach
		/// PropertiesChanged instead of being ignored.
		/// </summary>
		public void EndInit(){
			EndInitCore();
			initInProgress = false;
			if(Properties != null) Properties.EndUpdate();
		}
		#endregion
		protected int beginInitCount;
		[Category("Appearance"), Browsable(true), TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public DevExpress.XtraEditors.Persistent.PersistentBaseEdit Properties { 
			get {
				return PropertiesCore;
			} 
			// Assigning null throws here, because the handlers are hooked on the new value. The
			// painter and view info are rebuilt from the new settings.
			set {
				// Relies on PropertiesCore being non-null, which InitializeComponent guarantees
				// after construction.
				PropertiesCore.iChanged -= new DevExpress.XtraEditors.Controls.PropertiesChangedEventHandler(PropertiesChanged);
				PropertiesCore.iValueChanged -= new DevExpress.XtraEditors.Controls.ValueChangedEventHandler(ValChanged);
				PropertiesCore.iValidate -= new DevExpress.XtraEditors.Controls.ValidateEventHandler(ValidateCore);
				PropertiesCore = value;
				PropertiesCore.iChanged += new DevExpress.XtraEditors.Controls.PropertiesChangedEventHandler(PropertiesChanged);
				PropertiesCore.iValueChanged += new DevExpress.XtraEditors.Controls.ValueChangedEventHandler(ValChanged);
				PropertiesCore.iValidate += new DevExpress.XtraEditors.Controls.ValidateEventHandler(ValidateCore);
				// The new view info must exist before SetupViewInfo and SyncEditValueToViewInfo
				// fill it with the current settings and value. The "Itself" message is raised only
				// after that.
				Painter = PropertiesCore.CreatePainter();
				viewInfo = PropertiesCore.CreateViewInfo();
				viewInfo.StartUseRegion();
				SetupViewInfo();
				SyncEditValueToViewInfo();
				PropertiesCore.MessageCenter.RaiseChanged(this, "Itself");
			}
		}
		/// <summary>
		/// Set by CreateProperties; subclasses override that method to supply a derived settings
		/// type.
		/// </summary>
		protected DevExpress.XtraEditors.Persistent.PersistentBaseEdit PropertiesCore = null;
	
		protected DevExpress.XtraEditors.Painters.PainterBaseEdit painter = null;
		protected DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo viewInfo = null;
		/// <summary>
		/// Read only by InitializeComponent, to copy these settings into the new settings object.
		/// </summary>
		private DevExpress.XtraEditors.Persistent.PersistentBaseEdit parentPersistent = null;

		/// <summary>
		/// These helpers call the control's own On* overrides directly, so the settings object's
		/// events fire as they do for real input.
		/// </summary>
		protected virtual void RaiseLostFocus(EventArgs e) {
			OnLostFocus(e);
		}
		protected virtual void RaiseKeyPress(KeyPressEventArgs e) {
			OnKeyPress(e);
		}
		protected virtual void RaiseKeyDown(KeyEventArgs e) {
			OnKeyDown(e);
		}
		/// <summary>
		/// The local EditValueChanged fires first, then the settings object receives the new and
		/// old values.
		/// </summary>
		protected virtual void RaiseValueChanged(object v, object ov) {
			if(editValueChangedHandler != null) editValueChangedHandler(this, EventArgs.Empty);
			Properties.RaiseValueChanged(this, v, ov);
		}
		/// <summary>
		/// cancel is passed by reference. OnLostFocus restores oldEditValue when a handler sets it
		/// to true.
		/// </summary>
		protected virtual void RaiseValidate(ref bool cancel, object val, object oldVal) {
			Properties.RaiseValidate(this, ref cancel, val, oldVal);
		}
		protected virtual void SyncEditValueToViewInfo() {
			viewInfo.EditValue = EditValue;
		}
		/// <summary>
		/// Hooked to the settings object's iValueChanged. It refreshes without comparing, so the
		/// whole control is invalidated.
		/// </summary>
		protected virtual void ValChanged(object sender, DevExpress.XtraEditors.Controls.ValueChangedEventArgs e) {
			IsModified = true;
			SyncEditValueToViewInfo();
			RefreshViewInfo(false);
		}
		/// <summary>
		/// For example, with Height 25 and a measured minimum of 21, it returns 21, and changes
		/// Height only when setHeight is true. RefreshViewInfo passes false and assigns Height
		/// itself after recalculating the layout.
		/// </summary>
		protected int CheckAutoHeight(bool setHeight) {
			int rheight = Height;
			if(innerGraphics != null) {
				rheight = viewInfo.CalcMinHeight(innerGraphics);
				if(Height != rheight) {
					if(setHeight) Height = rheight;
				}
			}
			return rheight;
		}

		/// <summary>
		/// During initialisation, or for a batch holding only "EndUpdate", nothing happens. A batch
		/// with messages, such as a single "OnResize", triggers a full refresh that invalidates
		/// everything. An empty batch takes the comparing refresh, which can repaint only the
		/// changed region.
		/// </summary>
		protected virtual void PropertiesChanged(object sender, DevExpress.XtraEditors.Controls.PropertiesChangedEventArgs e) {
			if(initInProgress || (e.Messages.Count == 1 && e.Messages[0].Name == "EndUpdate")) return;
			if(e.IsExists("Enabled"))	Enabled = Properties.Enabled;
			if(e.Messages.Count > 0) {
				RefreshViewInfo();
			}
			else RefreshViewInfo(true);
		}
		/// <summary>
		/// Called once from InitializeComponent before anything reads Properties; an override must
		/// assign PropertiesCore.
		/// </summary>
		protected virtual void CreateProperties() {
			PropertiesCore = new DevExpress.XtraEditors.Persistent.PersistentBaseEdit();
		}
		/// <summary>
		/// Applied only when the constructor received no settings object to copy.
		/// </summary>
		protected virtual void SetupDefaultProperties() {
			Properties.AllowFocused = true;
		}

		/// <summary>
		/// Defaults or copied settings are applied before the three handlers are hooked, so that
		/// setup does not reach PropertiesChanged. The painter and view info are created afterwards
		/// from the finished settings, and the refresh at the end gives the view info its first
		/// layout.
		/// </summary>
		protected virtual void InitializeComponent(){
			inplaceType = DevExpress.XtraEditors.Controls.InplaceType.Standalone;
			trueContainsFocus = false;
			neededKeys = new System.Collections.ArrayList();
			initInProgress = false;
			rejectFocus = false;
			pauseFocusOperations = false;
			isModified = false;
			CreateProperties();
			if(parentPersistent != null) Properties.Assign(parentPersistent);
			else SetupDefaultProperties();
			Properties.iChanged += new DevExpress.XtraEditors.Controls.PropertiesChangedEventHandler(PropertiesChanged);
			Properties.iValueChanged += new DevExpress.XtraEditors.Controls.ValueChangedEventHandler(ValChanged);
			Properties.iValidate += new DevExpress.XtraEditors.Controls.ValidateEventHandler(ValidateCore);
			Painter = Properties.CreatePainter();
			viewInfo = Properties.CreateViewInfo();
			viewInfo.StartUseRegion();
			RefreshViewInfo();
		}
		protected virtual DevExpress.XtraEditors.Painters.PainterBaseEdit Painter {
			get { return painter; }
			set {
				painter = value;
			}
		}
		/// <summary>
		/// Set by OnLostFocus when focus moves to a child while focus operations are not paused.
		/// OnGotFocus then passes focus on instead of taking it, and the flag is cleared once focus
		/// leaves the control entirely.
		/// </summary>
		private bool rejectFocus = false;		
		/// <summary>
		/// Empty here. It is hooked to the settings object's iValidate and called by DoValidate.
		/// </summary>
		protected virtual void ValidateCore(object sender, DevExpress.XtraEditors.Controls.ValidateEventArgs e){
		}
		/// <summary>
		/// The view info is recomputed through the settings-change path, which PropertiesChanged
		/// turns into a full refresh, rather than directly.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			base.OnResize (e);
			Properties.MessageCenter.RaiseChanged(this, "OnResize");
		}

		/// <summary>
		/// Draws the view info as last calculated; painting does not recalculate layout.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			Properties.BeginUpdate();
			Painter.Paint(e.Graphics, viewInfo);
			Properties.CancelUpdate();
		}

		/// <summary>
		/// Left empty so the background is not erased before Paint; the painter covers the whole
		/// client area.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e) {
		}
		/// <summary>
		/// Tells the shared theme painter that system colours changed.
		/// </summary>
		protected override void OnSystemColorsChanged(EventArgs e) {
			base.OnSystemColorsChanged (e);
			DevExpress.Utils.WXPaint.Painter.ThemeChanged();
		}
		/// <summary>
		/// The point (-1, -1) lies outside the client area, so the recalculated view info has no
		/// hot element. OnMouseEnter uses (0, 0) instead.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e) {
			RefreshViewInfo(true, -1, -1, MouseButtons.None);
			base.OnMouseLeave (e);
			Properties.RaiseMouseLeave(this, e);
		}		
		protected override void OnMouseEnter(EventArgs e) {
			RefreshViewInfo(true, 0, 0, MouseButtons.None);
			base.OnMouseEnter (e);
			Properties.RaiseMouseEnter(this, e);
		}
		/// <summary>
		/// Only Tab, with or without modifiers, is left to dialog navigation; only the KeyCode bits
		/// are compared, so Shift+Tab also returns false. Every other key, arrows and Enter
		/// included, reaches the control.
		/// </summary>
		protected override bool IsInputKey(Keys keyData) {
			if((keyData & Keys.KeyCode) == Keys.Tab) return false;
			return true;
		}
		/// <summary>
		/// The base MouseMove fires before the view info is refreshed, and the settings object's
		/// MouseMove fires after.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove (e);
			RefreshViewInfo(true, e.X, e.Y, e.Button);
			Properties.RaiseMouseMove(this, e);
		}
		/// <summary>
		/// trueContainsFocus is set even while focus operations are paused. With rejectFocus set,
		/// focus moves to the previous tab stop, and pauseFocusOperations stays true meanwhile so
		/// focus events raised by that move return early. The move is skipped when this edit is the
		/// form's only direct child. Otherwise the current value is saved as the rollback point.
		/// </summary>
		protected override void OnGotFocus(EventArgs e) {
			trueContainsFocus = true;
			if(pauseFocusOperations) return;
			if(rejectFocus) {
				bool savePause = pauseFocusOperations;
				Form f = FindForm();
				pauseFocusOperations = true;				
				if(f != null) {
					if(Parent != f || f.Controls.Count > 1)
						f.SelectNextControl(this, false, true, true, true);
				}
				pauseFocusOperations = savePause;
			}
			else {
				oldEditValue = EditValue;
				viewInfo.AlwaysHotTrack = true;
				RefreshViewInfo(true);
			}
			base.OnGotFocus (e);
		}
		/// <summary>
		/// When focus has left the control and all its children, validation runs. If a handler
		/// cancels, for example after the value went from 3 to 7, assigning oldEditValue 3 raises
		/// the value-change path again. When a child still holds focus, only rejectFocus is set.
		/// </summary>
		protected override void OnLostFocus(EventArgs e) {
			trueContainsFocus = false;
			if(!ContainsFocus) {
				bool cancelValidate = false;
				rejectFocus = false;
				RaiseValidate(ref cancelValidate, EditValue, oldEditValue);
				if(cancelValidate) EditValue = oldEditValue;
				viewInfo.AlwaysHotTrack = false;
				RefreshViewInfo(true);
			}
			else {
				if(!pauseFocusOperations) rejectFocus = true;
			}
			base.OnLostFocus (e);
		}
		/// <summary>
		/// With InplaceType Bars and IsNeedFocus false, the press does not take focus; in every
		/// other case an unfocused edit focuses itself.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			int tickCount = Environment.TickCount;
			// The click window and counter restart only when the previous press is older than
			// DoubleClickTime, so lastMouseDownTime holds the first press of a series, not the
			// latest one. The unsigned difference stays right when TickCount wraps to negative.
			if((uint)(tickCount - lastMouseDownTime) > SystemInformation.DoubleClickTime) {
				lastMouseDownTime = Environment.TickCount;
				mouseClicks = 0;
			}
			// The position is refreshed on every press, so the distance check in RaiseClicks compares
			// against the most recent press.
			lastMouseDownPosition = PointToClient(Control.MousePosition);
			
			if(!noMouseCapture) Capture = true;
			
			base.OnMouseDown (e);
			if(!ContainsFocus) { 
				if(IsNeedFocus || InplaceType != DevExpress.XtraEditors.Controls.InplaceType.Bars) 
					Focus(); 
			}
			RefreshViewInfo(true, e.X, e.Y, e.Button);

			Properties.RaiseMouseDown(this, e);
			if(ContextMenu != null && e.Button == MouseButtons.Right) 
				ContextMenu.Show(this, new Point(e.X, e.Y));
		}

		/// <summary>
		/// Example: a press and release give mouseClicks 1 and RaiseClicks(1). A second press
		/// within DoubleClickTime keeps the series, and its release gives 2, RaiseClicks(2) and a
		/// reset to 0. Capture is released after the settings object's MouseUp.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp (e);
			mouseClicks++;
			RaiseClicks(mouseClicks);
			if(mouseClicks > 1) mouseClicks = 0;
			RefreshViewInfo(true, e.X, e.Y, MouseButtons.None);
			Properties.RaiseMouseUp(this, e);
			Capture = false;
		}
		
		/// <summary>
		/// This override and the ones below let the base raise Control's event first, then raise
		/// the same event on the settings object, where this class's hiding events keep their
		/// subscribers.
		/// </summary>
		protected override void OnClick(EventArgs e) {
			base.OnClick (e);
			Properties.RaiseClick(this, e);
		}
		
		protected override void OnDoubleClick(EventArgs e) {
			base.OnDoubleClick (e);
			Properties.RaiseDoubleClick(this, e);
		}

		protected override void OnDragDrop(DragEventArgs e) {
			base.OnDragDrop (e);
			Properties.RaiseDragDrop(this, e);
		}
		
		protected override void OnDragEnter(DragEventArgs e) {
			base.OnDragEnter (e);
			Properties.RaiseDragEnter(this, e);
		}
		
		protected override void OnDragLeave(EventArgs e) {
			base.OnDragLeave (e);
			Properties.RaiseDragLeave(this, e);
		}
		
		protected override void OnDragOver(DragEventArgs e) {
			base.OnDragOver (e);
			Properties.RaiseDragOver(this, e);
		}
		
		protected override void OnEnter(EventArgs e) {
			base.OnEnter (e);
			Properties.RaiseEnter(this, e);
		}
		
		protected override void OnGiveFeedback(GiveFeedbackEventArgs e) {
			base.OnGiveFeedback (e);
			Properties.RaiseGiveFeedback(this, e);
		}
		
		protected override void OnHelpRequested(HelpEventArgs e) {
			base.OnHelpRequested (e);
			Properties.RaiseHelpRequested(this, e);
		}
		
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown (e);
			Properties.RaiseKeyDown(this, e);
		}
		
		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress (e);
			Properties.RaiseKeyPress(this, e);
		}
		
		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp (e);
			Properties.RaiseKeyUp(this, e);
		}

		protected override void OnLeave(EventArgs e) {
			base.OnLeave (e);
			Properties.RaiseLeave(this, e);
		}

		protected override void OnMouseHover(EventArgs e) {
			base.OnMouseHover (e);
			Properties.RaiseMouseHover(this, e);
		}
		
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel (e);
			Properties.RaiseMouseWheel(this, e);
		}

		protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e) {
			base.OnQueryContinueDrag (e);
			Properties.RaiseQueryContinueDrag(this, e);
		}
		/// <summary>
		/// Without comparison, the whole control is invalidated.
		/// </summary>
		protected void RefreshViewInfo() {
			RefreshViewInfo(false);
		}
		/// <summary>
		/// Uses the live cursor position, converted to client coordinates, and the currently
		/// pressed buttons.
		/// </summary>
		protected void RefreshViewInfo(bool compare) {
			Point pt = PointToClient(Control.MousePosition);
			RefreshViewInfo(compare, pt.X, pt.Y, Control.MouseButtons);
		}
		/// <summary>
		/// With compare, a copy of the old view info is taken before recalculation. Only
		/// UpdateRegion is invalidated when it exists and the layout changed, and nothing is
		/// invalidated when the two compare equal, as with a mouse move over the same element.
		/// Without compare, or with no region, the whole control is invalidated. Under AutoHeight,
		/// a measured height different from the laid-out one triggers a second Calc at that height,
		/// then the new Height.
		/// </summary>
		protected virtual void RefreshViewInfo(bool compare, int x, int y, MouseButtons mouseButtons) {
			DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo info = null;
			if(compare) {
				info = Properties.CreateViewInfo();
				info.Assign(viewInfo);
			}
			SetupViewInfo();
			viewInfo.Calc(mouseButtons, new Point(x, y), ClientRectangle);
			if(Properties.AutoHeight) {
				int newHeight = CheckAutoHeight(false);
				if(newHeight != viewInfo.Bounds.Height) {
					viewInfo.Calc(mouseButtons, new Point(x, y), new Rectangle(ClientRectangle.Location, new Size(Bounds.Width, newHeight)));
					Height = newHeight;
				}
			}
			if(compare && viewInfo.UpdateRegion != null && info != null && !viewInfo.Compare(info)) {
				Invalidate(viewInfo.UpdateRegion);
			}
			else if(!compare || viewInfo.UpdateRegion == null)
				Invalidate();
		}

		/// <summary>
		/// Focused is true when focus is within the control or the last focus message was a gain,
		/// and only if AllowFocused is set.
		/// </summary>
		protected virtual void SetupViewInfo() {
			if(viewInfo != null) {
				viewInfo.Focused = (ContainsFocus || trueContainsFocus) && Properties.AllowFocused;
				viewInfo.Enabled = Properties.Enabled;
				viewInfo.Persistent = Properties;
				viewInfo.Style = Properties.Style;
				viewInfo.Format = Properties.Format;
				viewInfo.CustomFormat = Properties.CustomFormat;
				viewInfo.FormatString = Properties.FormatString;
			}
		}
		
		/// <summary>
		/// Only KeyCode is compared, so Ctrl+A matches an entry of A. Each entry is unboxed as
		/// Keys, so a value of any other type throws InvalidCastException.
		/// </summary>
		public virtual bool IsNeededKey(KeyEventArgs e) {
			if(neededKeys != null) {
				for(int i = 0; i < neededKeys.Count; i++) {
					if(e.KeyCode == (Keys)neededKeys[i]) return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Formatting belongs to the settings object; this only supplies the current EditValue.
		/// </summary>
		protected string GetDisplayText() {
			return Properties.GetDisplayText(EditValue);
		}
		/// <summary>
		/// While true, OnGotFocus returns before its focus handling and OnLostFocus does not set
		/// rejectFocus.
		/// </summary>
		protected bool pauseFocusOperations;
		/// <summary>
		/// Tracks the most recent focus message for this control, independent of ContainsFocus, and
		/// feeds SetupViewInfo.
		/// </summary>
		private bool trueContainsFocus;
		/// <summary>
		/// Captured on each accepted focus gain. It is the rollback value after a cancelled
		/// validation and the old value passed by DoValidate.
		/// </summary>
		protected object oldEditValue;
		/// <summary>
		/// Static; opens an about window through the utilities library and touches no instance
		/// state.
		/// </summary>
		public static void About() {
			DevExpress.Utils.About.frmAbout.Show("XtraEditors", typeof(BaseEdit), false);
		}
	}
}
