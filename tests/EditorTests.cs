/*
 * Shows editors on real forms and checks their borders, sizing, hot tracking, value events,
 * display text, validation, focus handling and input routing, most of them by comparing pixel
 * colours read through the Screen helper. Unthemed builds an editor whose settings answer the
 * theme query with None, so border colours come from system colours rather than a visual style.
 * Several tests move the real cursor or focus and then pump messages with Application.DoEvents, so
 * they need an interactive desktop.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Xunit;

public class EditorTests {
	/// <summary>
	/// Both expected colours go through Screen.Rgb, like the colours read back in the tests, so
	/// comparisons use the same form.
	/// </summary>
	static readonly Color Control = Screen.Rgb(SystemColors.Control), Dark = Screen.Rgb(SystemColors.ControlDark);

	static BaseEdit Unthemed(BorderStyles style) {
		BaseEdit edit = new BaseEdit();
		// RaiseQueryXPThemeSupport returns what this handler leaves, so the editor takes the
		// unthemed path for the chosen border style.
		edit.Properties.QueryXPThemeSupport += delegate(object s, QueryXPThemeSupportEventArgs e) { e.XPThemeSupport = XPThemeSupport.None; };
		edit.Properties.BorderStyle = style;
		edit.EditValue = "x";
		return edit;
	}

	[Fact]
	public void ShowsBorderFocusFrameAndDisabledLook() {
		BaseEdit flat = Unthemed(BorderStyles.Default), style3D = Unthemed(BorderStyles.Style3D);
		// Set taller than needed so the check below can see AutoHeight bring it back to at least
		// one font line.
		flat.Height = 60;
		using(Form form = Screen.Show(new Button(), flat, style3D)) {
			Assert.InRange(flat.Height, flat.Font.Height, 59);
			// Default without themes is the Borders default, Flat: a dark ring, then a Control ring.
			Assert.Equal(Dark, Screen.Mid(flat, 0));
			Assert.Equal(Control, Screen.Mid(flat, 1));
			flat.Focus();
			using(Bitmap b = Screen.Grab(flat)) {
				bool frame = false;
				// Scans the second row, just inside the border, for any pixel that is not the
				// Control colour, where the focus frame is expected.
				for(int x = 1; x < flat.Width - 1; x++) frame |= Screen.Rgb(b.GetPixel(x, 1)) != Control;
				Assert.True(frame);
			}
			// Style3D is raised while enabled and sunken while disabled.
			Assert.Equal(Control, Screen.Mid(style3D, 0));
			style3D.Enabled = false;
			// Disabling through the editor's property also disables the underlying Control,
			// checked through the cast.
			Assert.False(((Control)style3D).Enabled);
			Assert.Equal(Dark, Screen.Mid(style3D, 0));
		}
	}

	[Fact]
	public void AutoHeightFollowsTheFont() {
		BaseEdit edit = new BaseEdit();
		using(Form form = Screen.Show(edit)) {
			int small = edit.Height;
			// A 24-point font makes the auto height grow by more than 10 pixels.
			edit.Properties.Style = new ViewStyle(Color.Black, Color.White, new Font(FontFamily.GenericSansSerif, 24));
			Assert.True(edit.Height > small + 10);
			// With AutoHeight off, an explicit height sticks even when smaller than the text.
			edit.Properties.AutoHeight = false;
			edit.Height = 5;
			Assert.Equal(5, edit.Height);
		}
	}

	[Fact]
	public void DefaultBorderUsesThemedEdgesWhenPossible() {
		// Theme painting must be possible here, so the test stops early with a message otherwise.
		Assert.True(NativeControlPaint.IsPossibleNativePaint(), "run with MONO_VISUAL_STYLES=gtkplus, as the README says");
		BaseEdit themed = new BaseEdit(), plain = Unthemed(BorderStyles.Default);
		themed.EditValue = "x";
		using(Form form = Screen.Show(new Button(), themed, plain)) {
			// Samples the outer edge and a point three pixels in: the themed edge must differ from
			// the unthemed Flat ring, while the inside stays the window colour.
			Color edge = Screen.Mid(themed, 0), inside = Screen.Mid(themed, 3);
			Assert.NotEqual(Screen.Mid(plain, 0), edge);
			Assert.Equal(Screen.Rgb(SystemColors.Window), inside);
		}
	}

	[Fact]
	public void MouseOverHotTracksSimpleAndUltraFlat() {
		ProbeEdit ultraFlat = new ProbeEdit(), simple = new ProbeEdit();
		ultraFlat.Properties.BorderStyle = BorderStyles.UltraFlat;
		simple.Properties.BorderStyle = BorderStyles.Simple;
		ultraFlat.EditValue = simple.EditValue = "x";
		using(Form form = Screen.Show(new Button(), ultraFlat, simple)) {
			// Moves the real cursor to a form point expected to lie outside both editors, so
			// neither starts hot.
			Cursor.Position = form.PointToScreen(new Point(290, 190));
			Application.DoEvents();
			Assert.Equal(ButtonStates.Normal, ultraFlat.State);
			Assert.Equal(Screen.Rgb(SystemColors.Window), Screen.Mid(ultraFlat, 0));
			// Hovering the UltraFlat editor sets its state to Hot and paints its outer edge in the
			// highlight colour.
			Cursor.Position = ultraFlat.PointToScreen(new Point(20, 5));
			Application.DoEvents();
			Assert.Equal(ButtonStates.Hot, ultraFlat.State);
			Assert.Equal(Screen.Rgb(SystemColors.Highlight), Screen.Mid(ultraFlat, 0));
			// Simple reports Hover rather than Hot, and leaving the UltraFlat editor returns it to
			// Normal.
			Cursor.Position = simple.PointToScreen(new Point(20, 5));
			Application.DoEvents();
			Assert.Equal(ButtonStates.Hover, simple.State);
			Assert.Equal(ButtonStates.Normal, ultraFlat.State);
		}
	}

	[Fact]
	public void EditValueRaisesValueEventsAndShowsFormattedText() {
		RepositoryItem item = new RepositoryItem();
		string log = "";
		item.ValueChanged += delegate(object s, ValueChangedEventArgs e) { log += "item " + e.OldValue + ">" + e.Value + ";"; };
		// N1 with the invariant culture renders 1234.56 as 1,234.6, since a CultureInfo offers no
		// custom formatter and the decimal is IFormattable.
		item.Properties.FormatString = "N1";
		item.Properties.Format = CultureInfo.InvariantCulture;
		// The editor is built on the item's settings, so the item's ValueChanged handler runs when
		// the editor's value changes.
		BaseEdit edit = item.Properties.CreateEditor();
		edit.ValueChanged += delegate(object s, ValueChangedEventArgs e) { log += "edit;"; };
		edit.EditValueChanged += delegate { log += "changed " + edit.EditValue + ";"; };
		edit.Modified += delegate { log += "modified;"; };
		Assert.False(edit.IsModified);
		edit.EditValue = 1234.56m;
		// The order checked is EditValueChanged, then the item's handler, then the editor's, then
		// Modified; the empty old value is null.
		Assert.Equal("changed 1234.56;item >1234.56;edit;modified;", log);
		Assert.True(edit.IsModified);
		Assert.Equal("1,234.6", edit.Text);
		log = "";
		// Assigning the same value again logs nothing, and Modified fires only the first time;
		// setting Text stores the string itself as the value.
		edit.EditValue = 1234.56m;
		edit.Text = "abc";
		Assert.Equal("changed abc;item 1234.56>abc;edit;", log);
		Assert.Equal("abc", edit.EditValue);
		// Settings assigned after construction take over the editor's value handling.
		BaseEdit other = new BaseEdit();
		other.Properties = new DevExpress.XtraEditors.Persistent.PersistentBaseEdit();
		other.EditValue = 1;
		Assert.True(other.IsModified);
	}

	[Fact]
	public void DisplayTextRules() {
		DevExpress.XtraEditors.Persistent.PersistentBaseEdit p = new DevExpress.XtraEditors.Persistent.PersistentBaseEdit();
		CultureInfo german = new CultureInfo("de-DE");
		Assert.Equal("", p.GetDisplayText(null));
		// German culture as format gives a decimal comma, and an empty format string means general
		// format.
		Assert.Equal("1,5", p.GetDisplayText(1.5, german, null, ""));
		// The custom provider wins over the format provider, so F2 is applied in German.
		Assert.Equal("1,50", p.GetDisplayText(1.5, CultureInfo.InvariantCulture, german, "F2"));
		// A provider that returns itself as ICustomFormatter takes over, receiving F2 and the raw
		// value.
		Assert.Equal("<F2:1.5>", p.GetDisplayText(1.5, german, new Brackets(), "F2"));
		// A plain object is not IFormattable, so both format and culture are ignored.
		Assert.Equal("System.Object", p.GetDisplayText(new object(), german, null, "F2"));
	}
	class Brackets : IFormatProvider, ICustomFormatter {
		/// <summary>
		/// Offers itself only for ICustomFormatter requests, so GetDisplayText takes its custom
		/// formatter path.
		/// </summary>
		public object GetFormat(Type t) { return t == typeof(ICustomFormatter) ? this : null; }
		/// <summary>
		/// Expects an IFormattable value and writes the format before its invariant text.
		/// </summary>
		public string Format(string f, object v, IFormatProvider p) { return "<" + f + ":" + ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture) + ">"; }
	}

	[Fact]
	public void LosingFocusValidatesAndCancelRollsBack() {
		BaseEdit edit = new BaseEdit();
		TextBox other = new TextBox();
		// A fresh editor reports false; once focused with an edited value it reports true, as the
		// later call shows.
		Assert.False(edit.DoValidate());
		edit.EditValue = "old";
		string seen = null;
		// The handler cancels every validation, so losing focus must roll the value back.
		edit.Validate += delegate(object s, ValidateEventArgs e) { seen = e.OldValue + ">" + e.Value; e.Cancel = true; };
		using(Form form = Screen.Show(edit, other)) {
			edit.Focus();
			edit.EditValue = "new";
			Assert.True(edit.DoValidate());
			other.Focus();
			Application.DoEvents();
			Assert.Equal("old>new", seen);
			Assert.Equal("old", edit.EditValue);
		}
	}

	[Fact]
	public void FocusComingBackFromAChildIsHandedOn() {
		BaseEdit edit = new BaseEdit();
		TextBox before = new TextBox(), child = new TextBox();
		edit.Height = 60;
		// The editor is made tall enough to hold the child textbox.
		edit.Controls.Add(child);
		int validated = 0;
		edit.Validate += delegate { validated++; };
		using(Form form = Screen.Show(before, edit)) {
			edit.Focus();
			child.Focus();
			Application.DoEvents();
			// Moving focus into a child does not count as leaving, so no validation runs.
			Assert.Equal(0, validated);
			edit.Focus();
			Application.DoEvents();
			// Focusing the editor again leaves the textbox before it focused, so the editor hands
			// focus on rather than keeping it.
			Assert.True(before.Focused);
		}
	}

	[Fact]
	public void InputEventsReachHandlersThroughSettings() {
		RepositoryItem item = new RepositoryItem();
		string log = "";
		item.MouseDown += delegate(object s, MouseEventArgs e) { log += "down " + e.Button + ";"; };
		item.KeyDown += delegate(object s, KeyEventArgs e) { log += "key " + e.KeyCode + ";"; };
		item.Enter += delegate { log += "enter;"; };
		// Built on the item's settings, so handlers attached to the item receive this editor's
		// input.
		ProbeEdit edit = new ProbeEdit(item.Properties);
		edit.KeyPress += delegate(object s, KeyPressEventArgs e) { log += "press " + e.KeyChar + ";"; };
		edit.Leave += delegate { log += "leave;"; };
		ContextMenu menu = new ContextMenu();
		menu.MenuItems.Add("Item");
		// The menu runs its own message loop until Escape dismisses it.
		menu.Popup += delegate {
			log += "menu;";
			// Queued to a pool thread so the popup's own loop is running before the Escape key
			// message is marshalled back to the editor through BeginInvoke.
			System.Threading.ThreadPool.QueueUserWorkItem(delegate {
				System.Threading.Thread.Sleep(100);
				edit.BeginInvoke((MethodInvoker)delegate {
					Message m = Message.Create(edit.Handle, 0x100, (IntPtr)Keys.Escape, IntPtr.Zero);
					edit.PreProcessMessage(ref m);
				});
			});
		};
		edit.ContextMenu = menu;
		using(Form form = Screen.Show(new TextBox(), edit)) {
			edit.SendKey(new KeyEventArgs(Keys.A));
			edit.SendKey(new KeyPressEventArgs('a'));
			// No Enter is logged yet; the editor gains focus only with the mouse press below.
			Assert.Equal("key A;press a;", log);
			log = "";
			Point p = new Point(5, 5);
			edit.SendMouse(p, MouseButtons.Left);
			edit.Release(p);
			// Each press and release at the same point counts one click.
			Assert.Equal(1, edit.Clicked);
			edit.SendMouse(p, MouseButtons.Left);
			edit.Release(p);
			Assert.Equal(2, edit.Clicked);
			// A right press opens the context menu, which logs menu and blocks until Escape closes
			// it.
			edit.SendMouse(p, MouseButtons.Right);
			edit.Release(p);
			// Focusing the first textbox makes the editor log Leave.
			form.Controls[0].Focus();
			Application.DoEvents();
			Assert.Equal("enter;down Left;down Left;down Right;menu;leave;", log);
			// Plain letters are not claimed, Shift+Tab is left to focus navigation, and arrow keys
			// are taken as input.
			Assert.False(edit.IsNeededKey(new KeyEventArgs(Keys.A)));
			Assert.False(edit.InputKey(Keys.Tab | Keys.Shift));
			Assert.True(edit.InputKey(Keys.Left));
			Assert.Equal(ObjectType.None, edit.HitTestInfo(5, 5));
		}
	}

	[Fact]
	public void AboutShowsTheVersion() {
		// About returns with its form still open, so the form is found among the open forms and
		// its first control must show the assembly version.
		BaseEdit.About();
		Form about = null;
		foreach(Form f in Application.OpenForms) if(f is DevExpress.Utils.About.frmAbout) about = f;
		Assert.NotNull(about);
		Assert.Contains(typeof(BaseEdit).Assembly.GetName().Version.ToString(), about.Controls[0].Text);
		about.Close();
	}

	[Fact]
	public void SystemColorsChangeMakesTheNextThemedPaintReadTheTheme() {
		ProbeEdit edit = new ProbeEdit();
		edit.EditValue = "x";
		System.Windows.Forms.VisualStyles.VisualStyleElement normal = System.Windows.Forms.VisualStyles.VisualStyleElement.TextBox.TextEdit.Normal;
		using(Form form = Screen.Show(new Button(), edit)) {
			// The first grab makes sure a renderer for the normal text-edit element exists; a
			// second paint must reuse it until SystemColorsChange drops it.
			Screen.Grab(edit).Dispose();
			object before = DevExpress.Utils.WXPaint.Painter.GetRenderer(normal);
			Screen.Grab(edit).Dispose();
			Assert.Same(before, DevExpress.Utils.WXPaint.Painter.GetRenderer(normal));
			edit.SystemColorsChange();
			Assert.NotSame(before, DevExpress.Utils.WXPaint.Painter.GetRenderer(normal));
		}
	}

	[Fact]
	public void ServiceObjectHoldsAPopupService() {
		BaseEdit edit = new BaseEdit();
		// A standard popup service control counts as a dummy service.
		edit.ServiceObject = new StandardPopupServiceControl();
		Assert.True(edit.ServiceObject.IsDummy);
		edit.Dispose();
	}
}
