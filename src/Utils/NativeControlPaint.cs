namespace DevExpress.Utils {
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.VisualStyles;
	using DevExpress.XtraEditors.Controls;
	using DevExpress.XtraEditors.Painters;

	/// <summary>
	/// Draws an editor's edges with the system theme's text box.
	/// </summary>
	public class NativeControlPaint {
		public static bool IsPossibleNativePaint() {
			return VisualStyleRenderer.IsSupported && VisualStyleRenderer.IsElementDefined(VisualStyleElement.TextBox.TextEdit.Normal);
		}
		static VisualStyleElement GetElement(ButtonStates state, bool enabled) {
			if(!enabled || state == ButtonStates.Disabled) return VisualStyleElement.TextBox.TextEdit.Disabled;
			switch(state) {
				case ButtonStates.Hot:
				case ButtonStates.Hover:
					return VisualStyleElement.TextBox.TextEdit.Hot;
				case ButtonStates.Pushed:
					return VisualStyleElement.TextBox.TextEdit.Selected;
				case ButtonStates.Checked:
					return VisualStyleElement.TextBox.TextEdit.Focused;
			}
			return VisualStyleElement.TextBox.TextEdit.Normal;
		}
		/// <summary>
		/// Draws only the edges in BorderSides: the themed box is stretched past the bounds on the
		/// other sides and clipped to them. Fills the inner area with the back brush and returns it,
		/// less the indent.
		/// </summary>
		public static Rectangle DrawControlEdges(NativeControlPaintArgs e) {
			VisualStyleRenderer renderer = WXPaint.Painter.GetRenderer(GetElement(e.State, e.Enabled));
			Rectangle bounds = e.Bounds;
			// The edges are as wide as a native text box's client edge.
			int w = SystemInformation.Border3DSize.Width, h = SystemInformation.Border3DSize.Height;
			bool l = (e.BorderSides & Border3DSide.Left) != 0, t = (e.BorderSides & Border3DSide.Top) != 0, r = (e.BorderSides & Border3DSide.Right) != 0, b = (e.BorderSides & Border3DSide.Bottom) != 0;
			Rectangle box = Rectangle.FromLTRB(bounds.Left - (l ? 0 : w), bounds.Top - (t ? 0 : h), bounds.Right + (r ? 0 : w), bounds.Bottom + (b ? 0 : h));
			renderer.DrawBackground(e.Graphics, box, bounds);
			Rectangle content = Rectangle.FromLTRB(bounds.Left + (l ? w : 0), bounds.Top + (t ? h : 0), bounds.Right - (r ? w : 0), bounds.Bottom - (b ? h : 0));
			if(e.BackBrush != null) DevExpress.Utils.Paint.XPaint.Graphics.FillRectangle(e.Graphics, PainterBaseEdit.GetBackBrush(e.BackBrush, e.Enabled), content);
			content.Inflate(-e.Indent, -e.Indent);
			return content;
		}
	}
}
