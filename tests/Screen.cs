using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Xunit;

// Forms under Xvfb are shared by one X display; tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts controls on a shown form and reads back what the X server shows.
/// </summary>
static class Screen {
	public static Form Show(params Control[] controls) {
		Form form = new Form();
		form.ClientSize = new Size(300, 200);
		int y = 10;
		foreach(Control c in controls) {
			c.SetBounds(10, y, 200, c.Height);
			y += c.Height + 10;
			form.Controls.Add(c);
		}
		form.Show();
		Application.DoEvents();
		return form;
	}
	public static Bitmap Grab(Control c) {
		c.Invalidate();
		c.Update();
		Application.DoEvents();
		Bitmap b = new Bitmap(c.Width, c.Height);
		using(Graphics g = Graphics.FromImage(b)) g.CopyFromScreen(c.PointToScreen(Point.Empty), Point.Empty, c.Size);
		return b;
	}
	/// <summary>The colour of the pixel at x on the middle row of the control.</summary>
	public static Color Mid(Control c, int x) {
		using(Bitmap b = Grab(c)) return Color.FromArgb(b.GetPixel(x, c.Height / 2).ToArgb());
	}
	public static Color Rgb(Color c) { return Color.FromArgb(c.ToArgb()); }
}

/// <summary>
/// A BaseEdit that lets a test reach what the control keeps to itself.
/// </summary>
public class ProbeEdit : BaseEdit {
	public int Clicked = 0;
	public string Changes = "";
	public ProbeEdit() {}
	public ProbeEdit(DevExpress.XtraEditors.Persistent.PersistentBaseEdit persistent) : base(persistent) {}
	protected override void Clicks(MouseEventArgs e) { Clicked = e.Clicks; }
	protected override void OnUserChange(string text, object e) { Changes += text + ";"; }
	public void Release(Point p) { OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0)); }
	public bool InputKey(Keys key) { return IsInputKey(key); }
	public ButtonStates State { get { return viewInfo.State; } }
	public void SystemColorsChange() { OnSystemColorsChanged(System.EventArgs.Empty); }
}
