using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using Xunit;

public class BordersTests {
	static Color Rgb(Bitmap b, int x, int y) { return Color.FromArgb(b.GetPixel(x, y).ToArgb()); }

	[Fact]
	public void BordersMeasureEachStyle() {
		Borders flat = new Borders();
		Assert.Equal(new Rectangle(2, 2, 96, 16), flat.ClientRectangle(new Rectangle(0, 0, 100, 20)));
		flat.Sides = Border3DSide.Left | Border3DSide.Top;
		Assert.Equal(new Rectangle(2, 2, 8, 8), flat.TransformRectangle(new Rectangle(0, 0, 10, 10), 2));
		Assert.Equal(new Size(11, 11), flat.TransformSize(new Size(10, 10), 1));
		string[] names = { "NoBorder", "Simple", "Flat", "HotFlat", "UltraFlat", "Style3D", "unknown" };
		int[] widths = { 0, 1, 1, 1, 1, 2, 0 }, indents = { 0, 1, 1, 1, 0, 0, 0 };
		for(int i = 0; i < names.Length; i++) {
			Borders b = new Borders((BorderStyles)i);
			Assert.Equal(names[i], b.ToString());
			Assert.Equal(widths[i], b.Width);
			Assert.Equal(indents[i], b.RectIndent);
			Assert.Equal(i >= 1 && i <= 4 && i != 2, b.IsHotTracked);
			Assert.Equal(i == 4, b.IsExpandable);
		}
	}

	[Fact]
	public void BordersDrawEdgesAndFill() {
		Color dark = Color.FromArgb(SystemColors.ControlDark.ToArgb()), control = Color.FromArgb(SystemColors.Control.ToArgb());
		using(Bitmap bmp = new Bitmap(20, 20))
		using(Graphics g = Graphics.FromImage(bmp)) {
			g.Clear(Color.Black);
			Rectangle inner = new Borders().Draw(g, new Rectangle(0, 0, 20, 20), ButtonStates.Normal, Brushes.Lime);
			Assert.Equal(new Rectangle(2, 2, 16, 16), inner);
			// Flat is a dark ring, then the indent ring in the back brush, then the fill.
			Assert.Equal(dark, Rgb(bmp, 0, 10));
			Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(1, 10).ToArgb());
			Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(10, 10).ToArgb());
			// Disabled fills with Control instead of the brush.
			new Borders().Draw(g, new Rectangle(0, 0, 20, 20), ButtonStates.Disabled, Brushes.Lime);
			Assert.Equal(control, Rgb(bmp, 10, 10));

			g.Clear(Color.Black);
			Rectangle all = new Rectangle(0, 0, 20, 20);
			Assert.Equal(all, new Borders(BorderStyles.NoBorder).DrawEdges(g, all, ButtonStates.Normal, Brushes.Lime));
			Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 0).ToArgb());
			// Hover lies outside the style table and falls back to None, a Control ring.
			Borders.DrawBorder3D(g, all, Border3DSide.All, BorderStyles.Style3D, ButtonStates.Hover, null);
			Assert.Equal(control, Rgb(bmp, 0, 10));
			Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(1, 10).ToArgb());
			// Sunken: dark on the left and top, light on the right and bottom.
			Borders.DrawBorder3D(g, all, Border3DSide.All, BorderStyles.Style3D, ButtonStates.Checked, null);
			Assert.Equal(dark, Rgb(bmp, 0, 10));
			Assert.Equal(Color.FromArgb(SystemColors.ControlLightLight.ToArgb()), Rgb(bmp, 19, 10));
			// UltraFlat's normal ring is drawn only with a back brush.
			g.Clear(Color.Black);
			Borders.DrawBorder3D(g, all, Border3DSide.Top, BorderStyles.UltraFlat, ButtonStates.Normal, null);
			Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(10, 0).ToArgb());
			Borders.DrawBorder3D(g, all, Border3DSide.Top, BorderStyles.UltraFlat, ButtonStates.Normal, Brushes.Lime);
			Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(10, 0).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(0, 10).ToArgb());
		}
	}
}
