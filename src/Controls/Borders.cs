/*
 * Draws the edges of a rectangle in one of several border styles and reports how much room those
 * edges take. A static table maps each border style and button state to a paint style.
 * DrawBorder3D looks that paint style up and paints one-pixel strips through DrawRectangle. The
 * instance members combine the chosen style with the set of sides to draw the edges, trim the
 * bounds inward and fill what is left inside.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.ComponentModel;
	using System.Collections;
	using System.Drawing;
	using System.Windows.Forms;
	using DevExpress.Utils;
	using DevExpress.Utils.Paint;
	using DevExpress.XtraEditors.Painters;

	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Borders {
		protected static Hashtable Colors;
		BorderStyles border;
		/// <summary>
		/// Sets which edges are painted and trimmed. TransformRectangle and TransformSize adjust
		/// only along these sides, while ClientRectangle ignores them and shrinks all four.
		/// </summary>
		System.Windows.Forms.Border3DSide sides;

		protected struct TriColor {
			public Color Normal, Dark, Light;
		}

		public Border3DSide Sides {
			get { return sides; }
			set { sides = value; }
		}

		public BorderStyles Value {
			get { return border; }
			set { border = value; }
		}

		/// <summary>
		/// Shrinks every side by Width plus RectIndent, whatever Sides holds: a Flat border (1 + 1)
		/// turns (0,0,100,50) into (2,2,96,46).
		/// </summary>
		public Rectangle ClientRectangle(Rectangle bounds) {
			bounds.Inflate(-(Width + RectIndent), -(Width + RectIndent));
			return bounds;
		}

		/// <summary>
		/// Indexed by [BorderStyles, ButtonStates]. Cells the static constructor never assigns,
		/// such as Simple with Normal, Checked or Disabled, keep the enum's default value.
		/// </summary>
		static PaintBorderStyles[,] borderStyles;

		static Borders() {
			PaintBorderStyles[,] ar = new PaintBorderStyles[7, 5];
			ar[(int)BorderStyles.Simple, (int)ButtonStates.Hot] = PaintBorderStyles.RaisedSingle;
			ar[(int)BorderStyles.Simple, (int)ButtonStates.Pushed] = PaintBorderStyles.SunkenSingle;

			ar[(int)BorderStyles.HotFlat, (int)ButtonStates.Normal] = PaintBorderStyles.RaisedSingle;
			ar[(int)BorderStyles.HotFlat, (int)ButtonStates.Hot] = PaintBorderStyles.RaisedSingle;
			ar[(int)BorderStyles.HotFlat, (int)ButtonStates.Pushed] = PaintBorderStyles.SunkenSingle;
			ar[(int)BorderStyles.HotFlat, (int)ButtonStates.Checked] = PaintBorderStyles.SunkenSingle;
			ar[(int)BorderStyles.HotFlat, (int)ButtonStates.Disabled] = PaintBorderStyles.SunkenSingle;

			ar[(int)BorderStyles.Flat, (int)ButtonStates.Normal] = PaintBorderStyles.Flat;
			ar[(int)BorderStyles.Flat, (int)ButtonStates.Hot] = PaintBorderStyles.Flat;
			ar[(int)BorderStyles.Flat, (int)ButtonStates.Pushed] = PaintBorderStyles.Flat;
			ar[(int)BorderStyles.Flat, (int)ButtonStates.Checked] = PaintBorderStyles.Flat;
			ar[(int)BorderStyles.Flat, (int)ButtonStates.Disabled] = PaintBorderStyles.Flat;

			ar[(int)BorderStyles.UltraFlat, (int)ButtonStates.Normal] = PaintBorderStyles.UFNone;
			ar[(int)BorderStyles.UltraFlat, (int)ButtonStates.Hot] = PaintBorderStyles.UFHotTrack;
			ar[(int)BorderStyles.UltraFlat, (int)ButtonStates.Pushed] = PaintBorderStyles.UFHotTrack;
			ar[(int)BorderStyles.UltraFlat, (int)ButtonStates.Checked] = PaintBorderStyles.UFDeepPush;
			ar[(int)BorderStyles.UltraFlat, (int)ButtonStates.Disabled] = PaintBorderStyles.UFDisabled;

			ar[(int)BorderStyles.Style3D, (int)ButtonStates.Normal] = PaintBorderStyles.Raised;
			ar[(int)BorderStyles.Style3D, (int)ButtonStates.Hot] = PaintBorderStyles.Raised;
			ar[(int)BorderStyles.Style3D, (int)ButtonStates.Pushed] = PaintBorderStyles.Flat;
			ar[(int)BorderStyles.Style3D, (int)ButtonStates.Checked] = PaintBorderStyles.Sunken;
			ar[(int)BorderStyles.Style3D, (int)ButtonStates.Disabled] = PaintBorderStyles.Sunken;
			borderStyles = ar;
		}

		/// <summary>
		/// A style or state outside the 7 by 5 table makes the indexer throw, and the catch turns
		/// that into PaintBorderStyles.None, so an unexpected enum value never escapes as an
		/// exception.
		/// </summary>
		protected static PaintBorderStyles Convert(BorderStyles style, ButtonStates state) {
			try {
				return borderStyles[(int)style, (int)state];
			}
			catch {
				return PaintBorderStyles.None;
			}
		}
		public static void DrawBorder3D(Graphics g, Rectangle bounds, Border3DSide sides, BorderStyles style, ButtonStates state, Brush backBrush) {
			Brush darkdark = SystemBrushes.ControlDarkDark, dark = SystemBrushes.ControlDark, control = SystemBrushes.Control, light = SystemBrushes.ControlLightLight;
			PaintBorderStyles border = Convert(style, state);
			// Splitting the sides into these two masks lets the 3D cases paint top and left in one
			// colour and bottom and right in another, which is what makes a border look raised or
			// sunken.
			Border3DSide leftTop = sides & (Border3DSide.Left | Border3DSide.Top), rightBottom = sides & (Border3DSide.Right | Border3DSide.Bottom);
			switch(border) {
				case PaintBorderStyles.RaisedSingle:
					DrawRectangle(g, leftTop, bounds, light);
					DrawRectangle(g, rightBottom, bounds, dark);
					break;
				case PaintBorderStyles.SunkenSingle:
					DrawRectangle(g, leftTop, bounds, dark);
					DrawRectangle(g, rightBottom, bounds, light);
					break;
				case PaintBorderStyles.Flat:
					DrawRectangle(g, sides, bounds, dark);
					bounds.Inflate(-1, -1);
					DrawRectangle(g, sides, bounds, control);
					break;
				case PaintBorderStyles.Sunken:
					DrawRectangle(g, leftTop, bounds, dark);
					DrawRectangle(g, rightBottom, bounds, light);
					// Sunken and Raised paint a second ring one pixel further in. Style3D maps to
					// these two, so its Width is 2 and callers trim both rings.
					bounds.Inflate(-1, -1);
					DrawRectangle(g, leftTop, bounds, darkdark);
					DrawRectangle(g, rightBottom, bounds, control);
					break;
				case PaintBorderStyles.Raised:
					DrawRectangle(g, leftTop, bounds, control);
					DrawRectangle(g, rightBottom, bounds, darkdark);
					bounds.Inflate(-1, -1);
					DrawRectangle(g, leftTop, bounds, light);
					DrawRectangle(g, rightBottom, bounds, dark);
					break;
				case PaintBorderStyles.None:
					DrawRectangle(g, sides, bounds, control);
					break;
				case PaintBorderStyles.UFDeepPush:
					DrawRectangle(g, sides, bounds, control);
					break;
				case PaintBorderStyles.UFDisabled:
					DrawRectangle(g, sides, bounds, dark);
					break;
				case PaintBorderStyles.UFHotTrack:
					DrawRectangle(g, sides, bounds, SystemBrushes.Highlight);
					break;
				case PaintBorderStyles.UFNone:
					// With no back brush, the UltraFlat normal state leaves the edge unpainted.
					if(backBrush != null) DrawRectangle(g, sides, bounds, backBrush);
					break;
			}
		}
		/// <summary>
		/// Fills a one-pixel strip along each side selected in sides, each spanning the full width
		/// or height of bounds. Adjacent strips overlap at the corners, and the later one in the
		/// order top, left, bottom, right sets the corner colour.
		/// </summary>
		private static void DrawRectangle(Graphics g, Border3DSide sides, Rectangle bounds, Brush brush) {
			Rectangle strip;
			if((sides & Border3DSide.Top) == Border3DSide.Top) {
				strip = new Rectangle(bounds.Left, bounds.Top, bounds.Width, 1);
				XPaint.Graphics.FillRectangle(g, brush, strip);
			}
			if((sides & Border3DSide.Left) == Border3DSide.Left) {
				strip = new Rectangle(bounds.Left, bounds.Top, 1, bounds.Height);
				XPaint.Graphics.FillRectangle(g, brush, strip);
			}
			if((sides & Border3DSide.Bottom) == Border3DSide.Bottom) {
				strip = new Rectangle(bounds.Left, bounds.Bottom - 1, bounds.Width, 1);
				XPaint.Graphics.FillRectangle(g, brush, strip);
			}
			if((sides & Border3DSide.Right) == Border3DSide.Right) {
				strip = new Rectangle(bounds.Right - 1, bounds.Top, 1, bounds.Height);
				XPaint.Graphics.FillRectangle(g, brush, strip);
			}
		}
		/// <summary>
		/// Moves only the selected edges inward by indent: with Sides set to Left|Top and indent 2,
		/// (0,0,100,50) becomes (2,2,98,48).
		/// </summary>
		public Rectangle TransformRectangle(Rectangle rect, int indent) {
			rect = Rectangle.FromLTRB(rect.Left + (((sides & Border3DSide.Left) == Border3DSide.Left) ? indent : 0), rect.Top + (((sides & Border3DSide.Top) == Border3DSide.Top) ? indent : 0),
				rect.Right - (((sides & Border3DSide.Right) == Border3DSide.Right) ? indent : 0), rect.Bottom - (((sides & Border3DSide.Bottom) == Border3DSide.Bottom) ? indent : 0));
			return rect;
		}
		/// <summary>
		/// Works like TransformRectangle in reverse, for sizes: it adds indent once per selected
		/// side, so all four sides with indent 2 turn 100x50 into 104x54.
		/// </summary>
		public Size TransformSize(Size size, int indent) {
			size = new Size(size.Width + (((sides & Border3DSide.Left) == Border3DSide.Left) ? indent : 0) + (((sides & Border3DSide.Right) == Border3DSide.Right) ? indent : 0),
				size.Height + (((sides & Border3DSide.Top) == Border3DSide.Top) ? indent : 0) + (((sides & Border3DSide.Bottom) == Border3DSide.Bottom) ? indent : 0));
			return size;
		}
		public Rectangle DrawEdges(Graphics g, Rectangle bounds, ButtonStates state, Brush backBrush) {
			if(Value == BorderStyles.NoBorder) return bounds;
			DrawBorder3D(g, bounds, sides, Value, state, backBrush);
			bounds = TransformRectangle(bounds, Width);

			// Paints RectIndent one-pixel rings inside the border, using the back brush or the
			// system control colour when none is given, and trims one pixel per ring. A Flat
			// border on all sides of (0,0,100,50) ends at (2,2,96,46), matching ClientRectangle.
			for(int i = 0; i < RectIndent; i++) {
				DrawRectangle(g, sides, bounds, (backBrush == null) ? SystemBrushes.Control : backBrush);
				bounds = TransformRectangle(bounds, 1);
			}
			return bounds;
		}

		public Rectangle Draw(Graphics g, Rectangle bounds, ButtonStates state, Brush backBrush) {
			Rectangle rect = DrawEdges(g, bounds, state, backBrush);
			// Only the area left inside the edges is filled, and GetBackBrush is told whether the
			// state is anything other than Disabled.
			if(backBrush != null) XPaint.Graphics.FillRectangle(g, PainterBaseEdit.GetBackBrush(backBrush, state != ButtonStates.Disabled), rect);
			return rect;
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public bool IsHotTracked {
			get {
				switch(Value) {
					case BorderStyles.Simple:
					case BorderStyles.HotFlat:
					case BorderStyles.UltraFlat:
						return true;
				}
				return false;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsExpandable {
			get { return GetExpandable(Value); }
		}
		public override string ToString() {
			// Style values not listed below fall through to "unknown".
			string border = "unknown";
			switch(this.border) {
				case BorderStyles.Flat: border = "Flat"; break;
				case BorderStyles.HotFlat: border = "HotFlat"; break;
				case BorderStyles.Simple: border = "Simple"; break;
				case BorderStyles.Style3D: border = "Style3D"; break;
				case BorderStyles.NoBorder: border = "NoBorder"; break;
				case BorderStyles.UltraFlat: border = "UltraFlat"; break;
			}
			return border;
		}
		public static bool GetExpandable(BorderStyles style) {
			switch(style) {
				case BorderStyles.UltraFlat:
					return true;
			}
			return false;
		}
		/// <summary>
		/// Counts the one-pixel rings that DrawEdges paints with the back brush inside the border;
		/// ClientRectangle also subtracts them.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RectIndent {
			get { 
				switch(border) {
					case BorderStyles.Simple:
					case BorderStyles.Flat:
					case BorderStyles.HotFlat:
						return 1;
				}
				return 0;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Width {
			get { 
				switch(border) {
					case BorderStyles.Simple: 
					case BorderStyles.Flat:
					case BorderStyles.HotFlat:
					case BorderStyles.UltraFlat:
						return 1;
					case BorderStyles.Style3D: 
						return 2; 
				}
				return 0;
			}
		}
		public Borders(BorderStyles b) {
			border = b;
			// Every side is drawn by default, and the parameterless constructor picks Flat.
			sides = Border3DSide.All;
		}
		public Borders() : this(BorderStyles.Flat) {
		}
	}
}
