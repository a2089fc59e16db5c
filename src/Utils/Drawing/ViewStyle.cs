namespace DevExpress.Utils.Drawing {
	using System;
	using System.Drawing;

	/// <summary>
	/// The colours and font an editor is painted with. The brushes exist only between
	/// CreateResources and the matching ReleaseResources; calls may nest.
	/// </summary>
	public class ViewStyle {
		Color foreColor, backColor;
		Font font;
		Brush foreBrush = null, backBrush = null;
		int resourceCount = 0;

		public ViewStyle(Color foreColor, Color backColor, Font font) {
			this.foreColor = foreColor;
			this.backColor = backColor;
			this.font = font;
		}
		public Font Font { get { return font; } }
		public Brush ForeBrush { get { return foreBrush; } }
		public Brush BackBrush { get { return backBrush; } }

		public void CreateResources() {
			if(resourceCount++ > 0) return;
			foreBrush = new SolidBrush(foreColor);
			backBrush = new SolidBrush(backColor);
		}
		public void ReleaseResources() {
			if(resourceCount == 0 || --resourceCount > 0) return;
			foreBrush.Dispose();
			backBrush.Dispose();
			foreBrush = backBrush = null;
		}
		/// <summary>
		/// Measures text in this style's font; a width of zero or less measures it on one unbounded
		/// line.
		/// </summary>
		public SizeF CalcTextSize(Graphics g, string text, int width) {
			if(width > 0) return g.MeasureString(text, font, width);
			return g.MeasureString(text, font);
		}
	}
}
