/*
 * Keeps one editor's settings and event handlers in an object separate from any control, and the
 * editors and repository items it creates are given that object. Setters store a value only when
 * it differs and then post a message to the object's own XtraMessageCenter. BeginUpdate and
 * EndUpdate bracket several changes so the centre delivers them together, as Assign does. Public
 * event handlers sit in one EventHandlerList under static keys, and each Raise method fetches the
 * combined delegate for its key and calls it. GetDisplayText turns a value into text from the
 * format settings.
 */
namespace DevExpress.XtraEditors.Persistent {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.Utils.Drawing;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Painters;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;

	/// <summary>
	/// The settings of one editor. A setting that really changes raises a change message named after
	/// itself through MessageCenter, and each batch the centre sends is passed on through iChanged.
	/// The events of the editor and of its repository item are kept here.
	/// </summary>
	public class PersistentBaseEdit {
		/// <summary>
		/// Each object only serves as a unique reference key into the events list; the keys are
		/// static, so every instance uses the same ones.
		/// </summary>
		static readonly object valueChanged = new object(), validate = new object(), queryXPThemeSupport = new object(), click = new object(), doubleClick = new object(), dragDrop = new object(),
			dragEnter = new object(), dragLeave = new object(), dragOver = new object(), enter = new object(), giveFeedback = new object(), helpRequested = new object(),
			keyDown = new object(), keyPress = new object(), keyUp = new object(), leave = new object(), mouseDown = new object(), mouseEnter = new object(),
			mouseHover = new object(), mouseLeave = new object(), mouseMove = new object(), mouseUp = new object(), mouseWheel = new object(), queryContinueDrag = new object();
		/// <summary>
		/// Assign walks this array to copy handlers, so the handlers of an event whose key is
		/// missing here are left out of copies.
		/// </summary>
		static readonly object[] eventKeys = new object[] { valueChanged, validate, queryXPThemeSupport,
			click, doubleClick, dragDrop, dragEnter, dragLeave, dragOver, enter, giveFeedback, helpRequested,
			keyDown, keyPress, keyUp, leave, mouseDown, mouseEnter, mouseHover, mouseLeave, mouseMove, mouseUp,
			mouseWheel, queryContinueDrag };
		/// <summary>
		/// Holds the handlers of every public event; the add and remove accessors below combine or
		/// strip a delegate under its key, so an event nobody subscribes to stores no delegate.
		/// </summary>
		EventHandlerList events = new EventHandlerList();
		/// <summary>
		/// Owned by this object alone; the constructor hooks it, so its batches leave only through
		/// iChanged.
		/// </summary>
		XtraMessageCenter messageCenter = new XtraMessageCenter();
		bool enabled = true, allowFocused = true, autoHeight = true;
		ContextMenu contextMenu = null;
		ViewStyle style = new ViewStyle(SystemColors.WindowText, SystemColors.Window, Control.DefaultFont);
		IFormatProvider format = null, customFormat = null;
		/// <summary>
		/// Empty rather than null by default; GetDisplayText reads an empty string as no format.
		/// </summary>
		string formatString = "";
		BorderStyles borderStyle = BorderStyles.Default;
		Border3DSide borderSides = Border3DSide.All;
		/// <summary>
		/// Listeners in the same assembly: iChanged gets the centre's batches with this object as
		/// sender, and the other two run after the public handlers in RaiseValueChanged and
		/// RaiseValidate.
		/// </summary>
		internal event PropertiesChangedEventHandler iChanged;
		internal event ValueChangedEventHandler iValueChanged;
		internal event ValidateEventHandler iValidate;

		public PersistentBaseEdit() {
			// Re-raising from here puts this settings object, not the centre, in the sender that
			// iChanged listeners receive.
			messageCenter.Changed += new PropertiesChangedEventHandler(MessagesSent);
		}
		void MessagesSent(object sender, PropertiesChangedEventArgs e) {
			// With no iChanged listener a batch is simply not passed on.
			if(iChanged != null) iChanged(this, e);
		}
		void Changed(string name) {
			// Each setter calls this after storing the field, so anyone reading the property while
			// the message is handled sees the new value.
			MessageCenter.RaiseChanged(this, name);
		}

		[Browsable(false)]
		public XtraMessageCenter MessageCenter { get { return messageCenter; } }
		/// <summary>
		/// BeginUpdate and EndUpdate pairs let several setter messages reach listeners as one
		/// batch; how nesting and CancelUpdate treat pending messages is decided by
		/// XtraMessageCenter.
		/// </summary>
		public void BeginUpdate() { MessageCenter.BeginUpdate(); }
		public void EndUpdate() { MessageCenter.EndUpdate(); }
		public void CancelUpdate() { MessageCenter.CancelUpdate(); }

		/// <summary>
		/// The kind's name, used for repository item types and generated names: the class name
		/// without its "Persistent" prefix.
		/// </summary>
		[Browsable(false)]
		public virtual string ClassName {
			get {
				// Uses the runtime type, so subclasses need no override: PersistentTextEdit yields
				// TextEdit, and the repository numbers a plain PersistentBaseEdit's items
				// BaseEdit1 and onward.
				string name = GetType().Name;
				return name.StartsWith("Persistent") ? name.Substring("Persistent".Length) : name;
			}
		}

		/// <summary>
		/// The setters below all follow one rule: store and report only when the new value differs,
		/// so assigning the current value sends no message. Reference-typed settings compare with
		/// their type's != operator, which is identity unless the type overloads it.
		/// </summary>
		[DefaultValue(true)]
		public bool Enabled { get { return enabled; } set { if(enabled != value) { enabled = value; Changed("Enabled"); } } }
		[DefaultValue(true)]
		public bool AllowFocused { get { return allowFocused; } set { if(allowFocused != value) { allowFocused = value; Changed("AllowFocused"); } } }
		[DefaultValue(true)]
		public bool AutoHeight { get { return autoHeight; } set { if(autoHeight != value) { autoHeight = value; Changed("AutoHeight"); } } }
		[DefaultValue(null)]
		public ContextMenu ContextMenu { get { return contextMenu; } set { if(contextMenu != value) { contextMenu = value; Changed("ContextMenu"); } } }
		[Browsable(false)]
		public ViewStyle Style { get { return style; } set { if(style != value) { style = value; Changed("Style"); } } }
		[Browsable(false), DefaultValue(null)]
		public IFormatProvider Format { get { return format; } set { if(format != value) { format = value; Changed("Format"); } } }
		[Browsable(false), DefaultValue(null)]
		public IFormatProvider CustomFormat { get { return customFormat; } set { if(customFormat != value) { customFormat = value; Changed("CustomFormat"); } } }
		[DefaultValue("")]
		public string FormatString { get { return formatString; } set { if(formatString != value) { formatString = value; Changed("FormatString"); } } }
		[DefaultValue(BorderStyles.Default)]
		public BorderStyles BorderStyle { get { return borderStyle; } set { if(borderStyle != value) { borderStyle = value; Changed("BorderStyle"); } } }
		[DefaultValue(Border3DSide.All)]
		public Border3DSide BorderSides { get { return borderSides; } set { if(borderSides != value) { borderSides = value; Changed("BorderSides"); } } }
		/// <summary>
		/// A new Borders for BorderStyle on BorderSides; Default becomes the Borders class's own
		/// default style.
		/// </summary>
		[Browsable(false)]
		public Borders BorderStyleTranslated {
			get {
				// Built fresh on every read, so editing the returned object changes nothing here;
				// set BorderStyle or BorderSides instead.
				Borders borders = BorderStyle == BorderStyles.Default ? new Borders() : new Borders(BorderStyle);
				// Set after construction, so the sides always come from BorderSides whatever the
				// constructor chose.
				borders.Sides = BorderSides;
				return borders;
			}
		}

		/// <summary>
		/// Copies every setting and the handlers of every public event in one batch.
		/// </summary>
		public virtual void Assign(PersistentBaseEdit source) {
			// Opening a batch first means the setter messages below reach listeners together when
			// EndUpdate runs, and settings equal to the source's add no message at all.
			BeginUpdate();
			Enabled = source.Enabled;
			AllowFocused = source.AllowFocused;
			AutoHeight = source.AutoHeight;
			ContextMenu = source.ContextMenu;
			// Style, ContextMenu and the format providers are references shared with the source,
			// not copies, so changing one object's contents shows in both.
			Style = source.Style;
			Format = source.Format;
			CustomFormat = source.CustomFormat;
			FormatString = source.FormatString;
			BorderStyle = source.BorderStyle;
			BorderSides = source.BorderSides;
			// Each entry is overwritten with the source's combined delegate, so handlers attached
			// here before are lost and a key the source never used becomes empty. Delegates are
			// immutable, so handlers added to or removed from the source later do not affect this
			// object. The internal events are not copied.
			foreach(object key in eventKeys) events[key] = source.events[key];
			EndUpdate();
		}

		/// <summary>
		/// A subclass overrides these to supply matching parts; the editor and repository item are
		/// given this settings object.
		/// </summary>
		public virtual PainterBaseEdit CreatePainter() { return new PainterBaseEdit(); }
		public virtual BaseEditViewInfo CreateViewInfo() { return new BaseEditViewInfo(); }
		public virtual BaseEdit CreateEditor() { return new BaseEdit(this); }
		public virtual RepositoryItem CreateRepositoryItem() { return new RepositoryItem(this); }

		public string GetDisplayText(object value) {
			// For example, with FormatString N1 and the invariant culture as Format, the decimal
			// 1234.56 shows as 1,234.6.
			return GetDisplayText(value, Format, CustomFormat, FormatString);
		}
		/// <summary>
		/// Never null: a null value gives an empty string. The value is formatted with formatString
		/// (none when empty) through customFormat, or format when there is no custom one.
		/// </summary>
		public virtual string GetDisplayText(object value, IFormatProvider format, IFormatProvider customFormat, string formatString) {
			if(value == null) return "";
			// The custom provider wins even when Format is also set: invariant Format, German
			// CustomFormat and F2 turn 1.5 into 1,50.
			IFormatProvider provider = customFormat != null ? customFormat : format;
			// Turning empty into null hands formatters and ToString the same no-format value, so
			// German culture with no format string shows 1.5 as 1,5.
			if(formatString == "") formatString = null;
			// A CultureInfo returns no custom formatter for this request, so culture providers
			// fall through to the IFormattable branch.
			ICustomFormatter formatter = provider == null ? null : provider.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter;
			string text;
			// A custom formatter takes over completely, getting the format string, value and
			// provider; a bracketing formatter in the tests turns 1.5 with F2 into <F2:1.5>.
			// Values that are not IFormattable ignore both format and provider, so a plain object
			// shows System.Object.
			if(formatter != null) text = formatter.Format(formatString, value, provider);
			else if(value is IFormattable) text = ((IFormattable)value).ToString(formatString, provider);
			else text = value.ToString();
			return text == null ? "" : text;
		}

		public event ValueChangedEventHandler ValueChanged { add { events.AddHandler(valueChanged, value); } remove { events.RemoveHandler(valueChanged, value); } }
		/// <summary>
		/// Public and internal listeners share one arguments object and get the caller's sender
		/// rather than this object; public handlers run first.
		/// </summary>
		public void RaiseValueChanged(object sender, object value, object oldValue) {
			ValueChangedEventArgs e = new ValueChangedEventArgs(value, oldValue);
			ValueChangedEventHandler h = (ValueChangedEventHandler)events[valueChanged];
			if(h != null) h(sender, e);
			if(iValueChanged != null) iValueChanged(sender, e);
		}
		public event ValidateEventHandler Validate { add { events.AddHandler(validate, value); } remove { events.RemoveHandler(validate, value); } }
		/// <summary>
		/// Both the Validate handlers and the internal ones see one ValidateEventArgs, which starts
		/// with the given cancel; its final Cancel is handed back.
		/// </summary>
		public void RaiseValidate(object sender, ref bool cancel, object value, object oldValue) {
			ValidateEventArgs e = new ValidateEventArgs(value, oldValue);
			// Seeding Cancel lets a caller pass in an earlier rejection, which handlers may keep
			// or clear.
			e.Cancel = cancel;
			ValidateEventHandler h = (ValidateEventHandler)events[validate];
			if(h != null) h(sender, e);
			// Runs after the public handlers and sees the Cancel they left, so it has the last
			// word.
			if(iValidate != null) iValidate(sender, e);
			// A Validate handler that sets Cancel makes the editor restore its old value when
			// focus leaves, as the editor tests show.
			cancel = e.Cancel;
		}
		public event QueryXPThemeSupportEventHandler QueryXPThemeSupport { add { events.AddHandler(queryXPThemeSupport, value); } remove { events.RemoveHandler(queryXPThemeSupport, value); } }
		/// <summary>
		/// Returns what the handlers leave in the arguments, XPThemeSupport.Default when none
		/// changes it.
		/// </summary>
		public XPThemeSupport RaiseQueryXPThemeSupport() {
			QueryXPThemeSupportEventArgs e = new QueryXPThemeSupportEventArgs();
			QueryXPThemeSupportEventHandler h = (QueryXPThemeSupportEventHandler)events[queryXPThemeSupport];
			// Sent with this object as sender, since the method takes none from its caller.
			if(h != null) h(this, e);
			return e.XPThemeSupport;
		}
		/// <summary>
		/// The remaining events share one pattern: the accessors store the handler under its key,
		/// and the Raise method fetches the combined delegate, casts it to the event's delegate
		/// type and calls it with the caller's sender and arguments, doing nothing when no handler
		/// is attached. The cast holds because each key only receives delegates through its own
		/// event.
		/// </summary>
		public event EventHandler Click { add { events.AddHandler(click, value); } remove { events.RemoveHandler(click, value); } }
		public void RaiseClick(object sender, EventArgs e) { EventHandler h = (EventHandler)events[click]; if(h != null) h(sender, e); }
		public event EventHandler DoubleClick { add { events.AddHandler(doubleClick, value); } remove { events.RemoveHandler(doubleClick, value); } }
		public void RaiseDoubleClick(object sender, EventArgs e) { EventHandler h = (EventHandler)events[doubleClick]; if(h != null) h(sender, e); }
		public event DragEventHandler DragDrop { add { events.AddHandler(dragDrop, value); } remove { events.RemoveHandler(dragDrop, value); } }
		public void RaiseDragDrop(object sender, DragEventArgs e) { DragEventHandler h = (DragEventHandler)events[dragDrop]; if(h != null) h(sender, e); }
		public event DragEventHandler DragEnter { add { events.AddHandler(dragEnter, value); } remove { events.RemoveHandler(dragEnter, value); } }
		public void RaiseDragEnter(object sender, DragEventArgs e) { DragEventHandler h = (DragEventHandler)events[dragEnter]; if(h != null) h(sender, e); }
		public event EventHandler DragLeave { add { events.AddHandler(dragLeave, value); } remove { events.RemoveHandler(dragLeave, value); } }
		public void RaiseDragLeave(object sender, EventArgs e) { EventHandler h = (EventHandler)events[dragLeave]; if(h != null) h(sender, e); }
		public event DragEventHandler DragOver { add { events.AddHandler(dragOver, value); } remove { events.RemoveHandler(dragOver, value); } }
		public void RaiseDragOver(object sender, DragEventArgs e) { DragEventHandler h = (DragEventHandler)events[dragOver]; if(h != null) h(sender, e); }
		public event EventHandler Enter { add { events.AddHandler(enter, value); } remove { events.RemoveHandler(enter, value); } }
		public void RaiseEnter(object sender, EventArgs e) { EventHandler h = (EventHandler)events[enter]; if(h != null) h(sender, e); }
		public event GiveFeedbackEventHandler GiveFeedback { add { events.AddHandler(giveFeedback, value); } remove { events.RemoveHandler(giveFeedback, value); } }
		/// <summary>
		/// Handlers get the caller's arguments object itself, so anything they set on it, such as
		/// UseDefaultCursors, is seen by the caller afterwards.
		/// </summary>
		public void RaiseGiveFeedback(object sender, GiveFeedbackEventArgs e) { GiveFeedbackEventHandler h = (GiveFeedbackEventHandler)events[giveFeedback]; if(h != null) h(sender, e); }
		public event HelpEventHandler HelpRequested { add { events.AddHandler(helpRequested, value); } remove { events.RemoveHandler(helpRequested, value); } }
		public void RaiseHelpRequested(object sender, HelpEventArgs e) { HelpEventHandler h = (HelpEventHandler)events[helpRequested]; if(h != null) h(sender, e); }
		public event KeyEventHandler KeyDown { add { events.AddHandler(keyDown, value); } remove { events.RemoveHandler(keyDown, value); } }
		public void RaiseKeyDown(object sender, KeyEventArgs e) { KeyEventHandler h = (KeyEventHandler)events[keyDown]; if(h != null) h(sender, e); }
		public event KeyPressEventHandler KeyPress { add { events.AddHandler(keyPress, value); } remove { events.RemoveHandler(keyPress, value); } }
		public void RaiseKeyPress(object sender, KeyPressEventArgs e) { KeyPressEventHandler h = (KeyPressEventHandler)events[keyPress]; if(h != null) h(sender, e); }
		public event KeyEventHandler KeyUp { add { events.AddHandler(keyUp, value); } remove { events.RemoveHandler(keyUp, value); } }
		public void RaiseKeyUp(object sender, KeyEventArgs e) { KeyEventHandler h = (KeyEventHandler)events[keyUp]; if(h != null) h(sender, e); }
		public event EventHandler Leave { add { events.AddHandler(leave, value); } remove { events.RemoveHandler(leave, value); } }
		public void RaiseLeave(object sender, EventArgs e) { EventHandler h = (EventHandler)events[leave]; if(h != null) h(sender, e); }
		public event MouseEventHandler MouseDown { add { events.AddHandler(mouseDown, value); } remove { events.RemoveHandler(mouseDown, value); } }
		public void RaiseMouseDown(object sender, MouseEventArgs e) { MouseEventHandler h = (MouseEventHandler)events[mouseDown]; if(h != null) h(sender, e); }
		public event EventHandler MouseEnter { add { events.AddHandler(mouseEnter, value); } remove { events.RemoveHandler(mouseEnter, value); } }
		public void RaiseMouseEnter(object sender, EventArgs e) { EventHandler h = (EventHandler)events[mouseEnter]; if(h != null) h(sender, e); }
		public event EventHandler MouseHover { add { events.AddHandler(mouseHover, value); } remove { events.RemoveHandler(mouseHover, value); } }
		public void RaiseMouseHover(object sender, EventArgs e) { EventHandler h = (EventHandler)events[mouseHover]; if(h != null) h(sender, e); }
		public event EventHandler MouseLeave { add { events.AddHandler(mouseLeave, value); } remove { events.RemoveHandler(mouseLeave, value); } }
		public void RaiseMouseLeave(object sender, EventArgs e) { EventHandler h = (EventHandler)events[mouseLeave]; if(h != null) h(sender, e); }
		public event MouseEventHandler MouseMove { add { events.AddHandler(mouseMove, value); } remove { events.RemoveHandler(mouseMove, value); } }
		public void RaiseMouseMove(object sender, MouseEventArgs e) { MouseEventHandler h = (MouseEventHandler)events[mouseMove]; if(h != null) h(sender, e); }
		public event MouseEventHandler MouseUp { add { events.AddHandler(mouseUp, value); } remove { events.RemoveHandler(mouseUp, value); } }
		public void RaiseMouseUp(object sender, MouseEventArgs e) { MouseEventHandler h = (MouseEventHandler)events[mouseUp]; if(h != null) h(sender, e); }
		public event MouseEventHandler MouseWheel { add { events.AddHandler(mouseWheel, value); } remove { events.RemoveHandler(mouseWheel, value); } }
		public void RaiseMouseWheel(object sender, MouseEventArgs e) { MouseEventHandler h = (MouseEventHandler)events[mouseWheel]; if(h != null) h(sender, e); }
		public event QueryContinueDragEventHandler QueryContinueDrag { add { events.AddHandler(queryContinueDrag, value); } remove { events.RemoveHandler(queryContinueDrag, value); } }
		public void RaiseQueryContinueDrag(object sender, QueryContinueDragEventArgs e) { QueryContinueDragEventHandler h = (QueryContinueDragEventHandler)events[queryContinueDrag]; if(h != null) h(sender, e); }
	}
}
