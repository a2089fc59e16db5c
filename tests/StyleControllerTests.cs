/*
 * Checks that StyleController raises Changed only when a property actually takes a new value.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using Xunit;

public class StyleControllerTests {
	[Fact]
	public void ChangedIsRaisedOnceForEachRealChange() {
		StyleController style = new StyleController();
		string log = "";
		style.Changed += delegate(object s, PropertiesChangedEventArgs e) { log += e.Messages[0].Name + ";"; };
		// These two assignments are expected to log nothing, so they match the starting values.
		style.ForeColor = SystemColors.WindowText;
		style.BorderStyle = BorderStyles.Default;
		style.ForeColor = Color.Red;
		style.ForeColor = Color.Red;
		style.BackColor = Color.Blue;
		style.XPThemeSupport = XPThemeSupport.None;
		style.BorderStyle = BorderStyles.Flat;
		style.ButtonBorderStyle = BorderStyles.Flat;
		style.PopupBorderStyle = PopupBorderStyles.Flat;
		Font font = new Font(FontFamily.GenericSansSerif, 9);
		style.Font = font;
		// Assigning the same Font instance again logs nothing.
		style.Font = font;
		Assert.Equal("ForeColor;BackColor;XPThemeSupport;BorderStyle;ButtonBorderStyle;PopupBorderStyle;Font;", log);
	}
}
