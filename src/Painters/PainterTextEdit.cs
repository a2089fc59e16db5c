namespace DevExpress.XtraEditors.Painters {
	using System.Drawing;
	using DevExpress.Utils.Paint;

	/// <summary>
	/// Paints the border, then fills the area it leaves and draws the display text there on one
	/// line, centred vertically.
	/// </summary>
	public class PainterTextEdit : PainterBaseEdit {
		public override Rectangle PaintForeground(Graphics g, ViewInfo.BaseEditViewInfo vi) {
			Rectangle r = base.PaintForeground(g, vi);
			XPaint.Graphics.FillRectangle(g, GetBackBrush(vi), r);
			using(StringFormat format = new StringFormat(StringFormatFlags.NoWrap)) {
				format.LineAlignment = StringAlignment.Center;
				format.Trimming = StringTrimming.EllipsisCharacter;
				g.DrawString(vi.DisplayText, vi.Style.Font, GetForeBrush(vi), r, format);
			}
			return r;
		}
	}
}
