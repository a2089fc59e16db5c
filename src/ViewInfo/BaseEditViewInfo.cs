/*
 * Holds the layout and state an editor needs to be painted: bounds, edit value and display text,
 * style, format settings, mouse position, button state and focus rectangle. Calc refreshes from
 * the persistent settings, decides whether to use XP painting, sets the hot or hover state for
 * UltraFlat and Simple borders under the mouse, and computes the focus rectangle. Assigning
 * EditValue recomputes DisplayText through the persistent object's formatter. Compare reports
 * whether two view infos differ and, while StartUseRegion is active, collects the area that needs
 * repainting.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.ViewInfo {
	public partial class BaseEditViewInfo {
		/// <summary>
		/// calculated becomes true at the end of Calc and is cleared whenever Persistent is
		/// replaced.
		/// </summary>
		protected bool useXPPaint, calculated = false;
		public bool AlwaysHotTrack = false;
		DevExpress.XtraEditors.Persistent.PersistentBaseEdit persistent;

		public Rectangle Bounds = Rectangle.Empty;
		public object editValue = null;
		protected string displayText = null;
		public ViewStyle Style = null;
		public Point MousePos;
		/// <summary>
		/// Starts true so the first Calc calls Update. Update clears it, and Calc sets it back to
		/// true at its end, so the next Calc updates again unless Update was called in between.
		/// </summary>
		internal bool isNeedUpdate = true;
		protected bool focused = false;
		public IFormatProvider Format = null, CustomFormat = null;
		public string FormatString = null;
		public DevExpress.XtraEditors.Controls.ButtonStates State = DevExpress.XtraEditors.Controls.ButtonStates.Normal;
		protected Rectangle focusRect = Rectangle.Empty;
		Region updateRegion = null;
		protected DetailLevel detailLevel = DetailLevel.Full;
		public bool Enabled;

		public bool UseXPPaint { get { return useXPPaint; } }
		[Browsable(false)]
		public PersistentBaseEdit Persistent {
			get { return persistent; }
			set {
				persistent = value;
				calculated = false;
			}
		}
		[Browsable(false)]
		public Rectangle FocusRect { get { return focusRect; } }
		[Browsable(false)]
		public Region UpdateRegion { get { return updateRegion; } }

		public void SetDisplayText(string s) { displayText = s; }
		/// <summary>
		/// While a region exists, Compare unions invalidated areas into it and Calc empties it.
		/// After StopUseRegion both skip this region work.
		/// </summary>
		public void StartUseRegion() { updateRegion = new Region(); }
		public void StopUseRegion() { updateRegion = null; }
		protected void ClearUpdateRegion() {
			if(updateRegion != null) updateRegion.MakeEmpty();
		}
		protected virtual void DetailLevelChanged() {}

		public DetailLevel DetailLevel {
			get { return detailLevel; }
			set { 
				if(detailLevel != value) {
					detailLevel = value; 
					DetailLevelChanged();
				}
			}
		}
		public bool Focused { 
			get { return focused; }
			set { 
				if(focused != value) {
					focused = value;
				}
			}
		}
		[Browsable(false)]
		public virtual string DisplayText { get { return displayText; } }
		/// <summary>
		/// Persistent must be set before EditValue is assigned, because this dereferences it.
		/// </summary>
		protected virtual void SetDisplayText() {
			displayText = Persistent.GetDisplayText(editValue, Format, CustomFormat, FormatString);
		}
		public virtual object EditValue {
			get { return editValue; } 
			set { 
				editValue = value; 
				SetDisplayText();
			}
		}

		protected virtual Size CalcTextSize(Graphics g) {
			if(g == null || Style == null) return Size.Empty;
			SizeF sz;
			string text;
			// Null or empty text is measured as "Wg" so an empty editor still gets a one-line
			// height. Line breaks are stripped so the text is measured as a single line.
			if(DisplayText == null || DisplayText == "") text = "Wg"; 
			else 
				text = DisplayText.Replace("\r", "").Replace("\n", "");
			sz = Style.CalcTextSize(g, text, 0);
			// Adds 4 to the width and 2 to the height, plus 2 more height when the border has a
			// width. For example, text measured at 50x13 with a bordered style gives 54x17.
			return new Size((int)sz.Width + 4, (int)sz.Height + 2 + (Persistent.BorderStyleTranslated.Width > 0 ? 2 : 0));
		}

	  /// <summary>
	  /// Border width plus its rect indent, capped at 2. For example, width 1 and indent 2 give 3,
	  /// capped to 2.
	  /// </summary>
	  protected int BorderIndent { get { return Math.Min(Persistent.BorderStyleTranslated.Width + Persistent.BorderStyleTranslated.RectIndent, 2); } }
		public Size CalcBestFit(Graphics g) {
			Size sz = CalcBestFitCore(g);
			sz = Persistent.BorderStyleTranslated.TransformSize(sz, BorderIndent);
			return sz;
		}
		protected virtual Size CalcBestFitCore(Graphics g) {
			return CalcTextSize(g);
		}
		public int CalcMinHeight(Graphics g) {
			return CalcBestFit(g).Height;
		}

		public override string ToString() {
			return "State: " + State.ToString() + " Bounds: " + Bounds.ToString() + " DisplayText: " + DisplayText;
		}

		public virtual bool IsValid { get { 
				// PainterBaseEdit.Paint draws nothing when the persistent object, style or display
				// text is missing, or when the bounds have no area.
				if(Persistent == null || Style == null || DisplayText == null || Bounds.Width <= 0 || Bounds.Height <= 0) return false; 
				return true; } 
		}
		public void Update() { Update(Persistent); }
		public virtual void Update(DevExpress.XtraEditors.Persistent.PersistentBaseEdit persist) {
			isNeedUpdate = false; Persistent = persist;
		}

		public virtual void Calc(MouseButtons buttons, Point mousePosition, Rectangle bounds) {
			if(isNeedUpdate) Update();
			// XP painting needs both some theme support reported by the persistent object's query
			// and native painting being possible.
			useXPPaint = ((Persistent.RaiseQueryXPThemeSupport() != XPThemeSupport.None) && NativeControlPaint.IsPossibleNativePaint());
			calculated = true;
			ClearUpdateRegion();
			isNeedUpdate = true;
			MousePos = mousePosition; Bounds = bounds;
			State = DevExpress.XtraEditors.Controls.ButtonStates.Normal;
			// Only UltraFlat (Hot) and Simple (Hover) borders track the mouse, and only when it is
			// inside the bounds or AlwaysHotTrack is set; every other case stays Normal.
			if(Persistent.BorderStyleTranslated.Value == DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat ||
				Persistent.BorderStyleTranslated.Value == DevExpress.XtraEditors.Controls.BorderStyles.Simple) {
				if(Bounds.Contains(MousePos) || AlwaysHotTrack) {
					if(Persistent.BorderStyleTranslated.Value == DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat) 
						State = DevExpress.XtraEditors.Controls.ButtonStates.Hot;
					if(Persistent.BorderStyleTranslated.Value == DevExpress.XtraEditors.Controls.BorderStyles.Simple) 
						State = DevExpress.XtraEditors.Controls.ButtonStates.Hover;
				}
			}
			CalcFocusRect(Bounds);
		}
		protected virtual void SquizeFocusRect() {
			// Shrinks by one pixel on each side. For example, bounds 0,0,100,20 give 1,1,98,18.
			focusRect.Inflate(-1, -1);
		}
		protected void ClearFocusRect() {
			focusRect = Rectangle.Empty;
		}
		protected virtual void CalcFocusRect(Rectangle rect) {
			if(Focused) {
				focusRect = rect;
				SquizeFocusRect();
				return;
			}
			ClearFocusRect();
		}
		public virtual void CreateResources() { if(Style != null) Style.CreateResources(); }
		public virtual void ReleaseResources() { if(Style != null) Style.ReleaseResources(); }

		public virtual ObjectType HitTestInfo(int x, int y) {
			return ObjectType.None;
		}

		/// <summary>
		/// Copies display state but not MousePos, DetailLevel or the update region. Setting
		/// Persistent here also clears calculated.
		/// </summary>
		public virtual void Assign(BaseEditViewInfo viewInfo) {
			Bounds = viewInfo.Bounds;
			useXPPaint = viewInfo.useXPPaint;
			editValue = viewInfo.editValue;
			displayText = viewInfo.displayText;
			Style = viewInfo.Style;
			Persistent = viewInfo.Persistent;
			Focused = viewInfo.Focused;
			Format = viewInfo.Format;
			CustomFormat = viewInfo.CustomFormat;
			FormatString = viewInfo.FormatString;
			State = viewInfo.State;
			Enabled = viewInfo.Enabled;
			focusRect = viewInfo.focusRect;
		}
		public virtual bool Compare(BaseEditViewInfo viewInfo) {
			bool result = true;
			if(viewInfo == null) return false;
			ClearUpdateRegion();
			// A change in bounds, formatting, enabled state, button state or XP painting marks the
			// whole bounds for repaint.
			if(Bounds != viewInfo.Bounds || Format != viewInfo.Format || CustomFormat != viewInfo.CustomFormat ||
				FormatString != viewInfo.FormatString || Enabled != viewInfo.Enabled || State != viewInfo.State || 
				useXPPaint != viewInfo.useXPPaint) {
				if(UpdateRegion != null) UpdateRegion.Union(Bounds);
				result = false;
			}
			// A focus change repaints only the one-pixel frame of the focus rectangle. The frame
			// is this rectangle, or the other view info's when this one is empty, minus this
			// rectangle shrunk by one pixel.
			if(Focused != viewInfo.Focused) {
				if(UpdateRegion != null) {
					Rectangle r = focusRect;
					Region rgn = new Region(focusRect.IsEmpty ? viewInfo.focusRect : focusRect);
					r.Inflate(-1, -1);
					rgn.Exclude(r);
					UpdateRegion.Union(rgn);
					rgn.Dispose();
				}
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Returns true for the same reference or when the first object is non-null and Equals the
		/// second; two nulls count as equal.
		/// </summary>
		protected bool CompareTwoObjects(object obj1, object obj2) {
			if(obj1 == obj2 || (obj1 != null && obj1.Equals(obj2))) return true;
			return false;
		}

	}
}
