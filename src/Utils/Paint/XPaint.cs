namespace DevExpress.Utils.Paint {
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Drawing2D;

	/// <summary>
	/// The drawing calls that editors and borders paint through. BeginPaint saves the state of the
	/// Graphics and turns off smoothing, so one-pixel strips stay sharp; EndPaint restores it.
	/// </summary>
	public class XPaint {
		static XPaint graphics = new XPaint();
		public static XPaint Graphics { get { return graphics; } }
		Hashtable savedStates = new Hashtable();

		public virtual void BeginPaint(System.Drawing.Graphics g) {
			Stack states = savedStates[g] as Stack;
			if(states == null) savedStates[g] = states = new Stack();
			states.Push(g.Save());
			g.SmoothingMode = SmoothingMode.None;
			g.PixelOffsetMode = PixelOffsetMode.None;
		}
		public virtual void EndPaint(System.Drawing.Graphics g) {
			Stack states = savedStates[g] as Stack;
			if(states == null) return;
			g.Restore((GraphicsState)states.Pop());
			if(states.Count == 0) savedStates.Remove(g);
		}
		public virtual void FillRectangle(System.Drawing.Graphics g, Brush brush, Rectangle r) {
			g.FillRectangle(brush, r);
		}
	}
}
