/*
 * Declares the border paint styles and the base painter that draws an editor from its view info.
 * Paint skips invalid view infos and brackets the drawing with XPaint BeginPaint/EndPaint and with
 * the view info's CreateResources/ReleaseResources. Between these it draws the background, then
 * the edges, then a focus rectangle when the editor is focused. The brush helpers swap in system
 * colours for disabled editors.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls {
	public enum PaintBorderStyles { None = 0, RaisedSingle = 1, SunkenSingle = 2, Flat = 3, Sunken = 4, Raised = 5, UFHotTrack = 6, UFNone = 7, UFDeepPush = 8, UFDisabled = 9 };
}

namespace DevExpress.XtraEditors.Painters {
	using DevExpress.XtraEditors.Controls;

	public class PainterBaseEdit {
		protected static Brush GetForeBrush(ViewInfo.BaseEditViewInfo vi) { return GetBrush(vi.Style.ForeBrush, vi.Enabled, false); }
		protected static Brush GetBackBrush(ViewInfo.BaseEditViewInfo vi) { return GetBrush(vi.Style.BackBrush, vi.Enabled, true); }
		public static Brush GetForeBrush(Brush brush, bool enabled) { return GetBrush(brush, enabled, false); }
		public static Brush GetBackBrush(Brush brush, bool enabled) { return GetBrush(brush, enabled, true); }
		/// <summary>
		/// When disabled, a back brush becomes SystemBrushes.Control and a fore brush becomes
		/// SystemBrushes.ControlDark; when enabled, the given brush is returned unchanged.
		/// </summary>
		protected static Brush GetBrush(Brush brush, bool enabled, bool back) {
			if(!enabled)
				return back ? SystemBrushes.Control : SystemBrushes.ControlDark;
			return brush;
		}
		public virtual Rectangle PaintBackground(Graphics g, ViewInfo.BaseEditViewInfo vi) {
			return vi.Bounds;
		}
		public virtual Rectangle PaintForeground(Graphics g, ViewInfo.BaseEditViewInfo vi) {
			// Native themed edges are drawn only when Calc chose XP painting and the border style
			// is Default. Otherwise the translated border style draws the edges, forcing the
			// Disabled state for a disabled editor and passing the back brush only for UltraFlat.
			if(vi.UseXPPaint && vi.Persistent.BorderStyle == DevExpress.XtraEditors.Controls.BorderStyles.Default) {
				NativeControlPaintArgs args = new NativeControlPaintArgs(g, vi.Bounds, 0, vi.State, vi.Style.BackBrush, vi.Enabled);
				args.BorderSides = vi.Persistent.BorderSides;
				return NativeControlPaint.DrawControlEdges(args);
			} 
			return vi.Persistent.BorderStyleTranslated.DrawEdges(g, vi.Bounds, vi.Enabled ? vi.State : DevExpress.XtraEditors.Controls.ButtonStates.Disabled, vi.Persistent.BorderStyleTranslated.Value == DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat ? vi.Style.BackBrush : null);
		}
		public virtual void Paint(Graphics g, ViewInfo.BaseEditViewInfo vi) {
			if(!vi.IsValid || g == null) return;
			DevExpress.Utils.Paint.XPaint.Graphics.BeginPaint(g);
			vi.CreateResources();
			try {
				PaintBackground(g, vi);
				PaintForeground(g, vi);
				if(vi.Focused) {
					if(!vi.FocusRect.IsEmpty)
						ControlPaint.DrawFocusRectangle(g, vi.FocusRect);
				}
			}
            finally {
				// The finally block pairs ReleaseResources and EndPaint with their earlier calls
				// even if a paint step throws.
				vi.ReleaseResources();
				DevExpress.Utils.Paint.XPaint.Graphics.EndPaint(g);
			}
		}
	}
}
