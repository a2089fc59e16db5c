/*
 * Event data through which a handler answers which theme-support mode to use by setting
 * XPThemeSupport.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using DevExpress.Utils;

	public class QueryXPThemeSupportEventArgs : EventArgs {
		XPThemeSupport	xpThemeSupport;
		public XPThemeSupport XPThemeSupport { 
			get { return xpThemeSupport; } 
			set { 
				if (xpThemeSupport != value) 
					xpThemeSupport = value;
			}
		}
	}
}
