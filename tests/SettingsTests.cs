/*
 * Tests that editor settings changes are gathered by a message centre and delivered to Changed
 * listeners as batches. They cover batching inside BeginUpdate/EndUpdate and BeginInit/EndInit,
 * nested and cancelled updates, Assign copying settings and handlers, and the translated border
 * style. Batches are compared as text such as "[A;EndUpdate;]".
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using Xunit;

public class SettingsTests {
	/// <summary>
	/// Joins each message name followed by a semicolon, so messages Enabled and EndUpdate give
	/// "Enabled;EndUpdate;", and an empty batch gives "".
	/// </summary>
	static string Names(PropertiesChangedEventArgs e) {
		string s = "";
		for(int i = 0; i < e.Messages.Count; i++) s += e.Messages[i].Name + ";";
		return s;
	}

	[Fact]
	public void SettingsChangesAreSentInOneBatch() {
		BaseEdit edit = new BaseEdit();
		string batches = "";
		using(Form form = Screen.Show(edit)) {
			edit.Properties.MessageCenter.Changed += delegate(object s, PropertiesChangedEventArgs e) { batches += "[" + Names(e) + "]"; };
			edit.Properties.BeginUpdate();
			edit.Properties.Enabled = false;
			edit.Properties.BorderStyle = BorderStyles.Simple;
			// The repeated assignment is expected to add no second BorderStyle entry to the batch.
			edit.Properties.BorderStyle = BorderStyles.Simple;
			Assert.Equal("", batches);
			// Until EndUpdate the control keeps its old Enabled state, because settings reach it
			// only when the batch is sent.
			Assert.True(((Control)edit).Enabled);
			edit.Properties.EndUpdate();
			Assert.Equal("[Enabled;BorderStyle;EndUpdate;]", batches);
			Assert.False(((Control)edit).Enabled);

			batches = "";
			edit.Properties.BeginUpdate();
			edit.Properties.AutoHeight = false;
			// CancelUpdate sends nothing, but the AutoHeight message stays queued: it leads the
			// batch closed by EndInit below.
			edit.Properties.CancelUpdate();
			Assert.Equal("", batches);

			edit.BeginInit();
			edit.Properties.Enabled = true;
			edit.EndInit();
			Assert.Equal("[AutoHeight;Init;Enabled;EndUpdate;]", batches);
			Assert.True(((Control)edit).Enabled);

			RepositoryItem item = new RepositoryItem();
			batches = "";
			item.Properties.MessageCenter.Changed += delegate(object s, PropertiesChangedEventArgs e) { batches += "[" + Names(e) + "]"; };
			item.BeginInit();
			item.Properties.FormatString = "N2";
			item.EndInit();
			// With nothing pending, Init comes first and the change made inside the init block
			// follows it.
			Assert.Equal("[Init;FormatString;EndUpdate;]", batches);
		}
	}

	[Fact]
	public void MessageCenterSendsOnlyWhenTheOutermostUpdateEnds() {
		XtraMessageCenter center = new XtraMessageCenter();
		string batches = "";
		center.Changed += delegate(object s, PropertiesChangedEventArgs e) {
			batches += "[" + Names(e) + "]";
			// A change raised by a listener is queued, not sent again from inside the handler.
			if(e.IsExists("A")) center.RaiseChanged(this, "Echo");
		};
		center.BeginUpdate();
		center.BeginUpdate();
		center.RaiseChanged(this, "A");
		// The inner EndUpdate sends nothing; only the outermost one does.
		center.EndUpdate();
		Assert.Equal("", batches);
		center.EndUpdate();
		Assert.Equal("[A;EndUpdate;]", batches);
		// The queue is emptied once the batch is sent.
		Assert.Equal(0, center.MessagesCount);
		// CancelUpdate with no update open leaves the depth at zero rather than going negative.
		center.CancelUpdate();
		center.CancelUpdate();
		Assert.Equal(0, center.RecursionDepth);
		// With no update open, a change is sent at once as a one-message batch without an
		// EndUpdate entry.
		center.RaiseChanged(this, "B");
		Assert.Equal("[A;EndUpdate;][B;]", batches);
		// A listener that throws does not leave the centre stuck in an update.
		XtraMessageCenter failing = new XtraMessageCenter();
		failing.Changed += delegate { throw new System.InvalidOperationException(); };
		Assert.Throws<System.InvalidOperationException>(delegate { failing.RaiseChanged(this, "C"); });
		Assert.Equal(0, failing.RecursionDepth);
	}

	[Fact]
	public void AssignCopiesEverySettingAndHandler() {
		PersistentBaseEdit source = new PersistentBaseEdit(), target = new PersistentBaseEdit();
		ContextMenu menu = new ContextMenu();
		source.Enabled = source.AllowFocused = source.AutoHeight = false;
		source.ContextMenu = menu;
		source.Style = new DevExpress.Utils.Drawing.ViewStyle(Color.Red, Color.Blue, SystemFonts.DefaultFont);
		source.Format = CultureInfo.InvariantCulture;
		source.CustomFormat = CultureInfo.CurrentCulture;
		source.FormatString = "N0";
		source.BorderStyle = BorderStyles.UltraFlat;
		source.BorderSides = Border3DSide.Left;
		int clicks = 0;
		source.Click += delegate { clicks++; };
		int batches = 0;
		target.MessageCenter.Changed += delegate { batches++; };
		// Assign is expected to reach target listeners as one batch, not one batch per copied
		// setting.
		target.Assign(source);
		Assert.Equal(1, batches);
		Assert.False(target.Enabled || target.AllowFocused || target.AutoHeight);
		Assert.Same(menu, target.ContextMenu);
		// Style, Format and CustomFormat are shared references, not copies.
		Assert.Same(source.Style, target.Style);
		Assert.Same(source.Format, target.Format);
		Assert.Same(source.CustomFormat, target.CustomFormat);
		Assert.Equal("N0", target.FormatString);
		Assert.Equal(BorderStyles.UltraFlat, target.BorderStyle);
		Assert.Equal(Border3DSide.Left, target.BorderSides);
		// The Click handler added to the source fires when the target raises Click.
		target.RaiseClick(this, System.EventArgs.Empty);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void BorderStyleTranslatedGivesAConcreteStyleOnTheSides() {
		PersistentBaseEdit p = new PersistentBaseEdit();
		// A fresh editor translates to Flat on all sides; explicitly set values pass through
		// unchanged.
		Assert.Equal(BorderStyles.Flat, p.BorderStyleTranslated.Value);
		Assert.Equal(Border3DSide.All, p.BorderStyleTranslated.Sides);
		p.BorderStyle = BorderStyles.NoBorder;
		p.BorderSides = Border3DSide.Top;
		Assert.Equal(BorderStyles.NoBorder, p.BorderStyleTranslated.Value);
		Assert.Equal(Border3DSide.Top, p.BorderStyleTranslated.Sides);
	}
}
