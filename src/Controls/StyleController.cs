/*
 * Component that holds shared appearance settings: font, colors, border styles, popup border style
 * and theme support. Each setter stores a new value only when it differs from the current one,
 * then raises Changed with one message named after the property, so a listener can test which
 * setting moved with IsExists. The ShouldSerialize methods compare the current values against the
 * defaults, so the designer writes out only settings that were changed.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using DevExpress.Utils;

	[ToolboxItem(true)]
	public class StyleController : Component {
		XPThemeSupport xpThemeSupport;
		Color foreColor, backColor;
		Borders	borderStyle;
		Borders	buttonBorderStyle;
		PopupBorderStyles	popupBorderStyle;
		Font font;
		public event PropertiesChangedEventHandler Changed;

		/// <summary>
		/// The sender passed is always the controller itself; with no subscribers no event data is
		/// built.
		/// </summary>
		void RaiseChanged(object sender, string name) {
			if (Changed != null) Changed(sender, new PropertiesChangedEventArgs(sender, name));
		}

		public StyleController() {
			InitializeComponent();
		}

		/// <summary>
		/// Sets the defaults that the ShouldSerialize methods compare against; if the font cannot
		/// be created, the system menu font is used instead.
		/// </summary>
		void InitializeComponent() {
			Changed = null;
			xpThemeSupport = XPThemeSupport.Default ;
			foreColor = SystemColors.WindowText;
			backColor = SystemColors.Window;
			borderStyle = new Borders(BorderStyles.Default);
			buttonBorderStyle = new Borders(BorderStyles.Default);
			popupBorderStyle = PopupBorderStyles.Single;
			try {
				font = new Font("Microsoft Sans Serif", 8);
			}
			catch {
				font = SystemInformation.MenuFont;
			}
		}

		/// <summary>
		/// Builds a temporary default font only for the comparison and disposes it at once;
		/// Font.Equals compares by value, not by reference.
		/// </summary>
		internal bool ShouldSerializeFont() {
			using(Font defaultFont = new Font("Microsoft Sans Serif", 8)) return !Font.Equals(defaultFont);
		}

		public Font Font {
			get {
				return font; 
			}
			set {
				if (font != value) {
					font = value;
					RaiseChanged(this, "Font");
				}
			}
		}
		internal bool ShouldSerializeForeColor() {
			return ForeColor != SystemColors.WindowText;
		}
		public Color ForeColor {
			get {
				return foreColor;
			}
			set {
				if (foreColor != value) {
					foreColor = value;
					RaiseChanged(this, "ForeColor");
				}
			}
		}
		internal bool ShouldSerializeBackColor() {
			return BackColor != SystemColors.Window;
		}
		public Color BackColor {
			get {
				return backColor;
			}
			set {
				if (backColor != value) {
					backColor = value;
					RaiseChanged(this, "BackColor");
				}
			}
		}

		[DefaultValue(XPThemeSupport.Default)]
		public XPThemeSupport XPThemeSupport {
			get {
				return xpThemeSupport;
			}
			set {
				if (xpThemeSupport != value) {
					xpThemeSupport = value;
					RaiseChanged(this, "XPThemeSupport");
				}
			}
		}

		/// <summary>
		/// The value lives inside a Borders object, and only its Value is read and written here.
		/// </summary>
		[DefaultValue(BorderStyles.Default)]
		public BorderStyles BorderStyle {
			get { return borderStyle.Value; }
			set {
				if (borderStyle.Value != value) {
					borderStyle.Value = value;
					RaiseChanged(this, "BorderStyle");
				}
			}
		}

		[DefaultValue(BorderStyles.Default)]
		public BorderStyles ButtonBorderStyle {
			get { return buttonBorderStyle.Value; }
			set {
				if (buttonBorderStyle.Value != value) {
					buttonBorderStyle.Value = value;
					RaiseChanged(this, "ButtonBorderStyle");
				}
			}
		}

		[DefaultValue(PopupBorderStyles.Single)]
		public PopupBorderStyles PopupBorderStyle { 
			get { return popupBorderStyle; } 
			set { 
				if (popupBorderStyle != value) {
					popupBorderStyle = value;
					RaiseChanged(this, "PopupBorderStyle");
				}
			} 
		}


	}
}
