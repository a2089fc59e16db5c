namespace DevExpress.Utils {
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.XtraEditors.Controls;

	/// <summary>
	/// What NativeControlPaint draws: the bounds, an indent kept free inside the edges, the state,
	/// the brush for the inner area and the edges to draw.
	/// </summary>
	public class NativeControlPaintArgs {
		public Graphics Graphics;
		public Rectangle Bounds;
		public int Indent;
		public ButtonStates State;
		public Brush BackBrush;
		public bool Enabled;
		public Border3DSide BorderSides = Border3DSide.All;

		public NativeControlPaintArgs(Graphics graphics, Rectangle bounds, int indent, ButtonStates state, Brush backBrush, bool enabled) {
			Graphics = graphics;
			Bounds = bounds;
			Indent = indent;
			State = state;
			BackBrush = backBrush;
			Enabled = enabled;
		}
	}
}
