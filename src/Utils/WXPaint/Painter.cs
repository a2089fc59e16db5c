namespace DevExpress.Utils.WXPaint {
	using System.Collections;
	using System.Windows.Forms.VisualStyles;

	/// <summary>
	/// Keeps one theme renderer for each element that native painting asks for. ThemeChanged drops
	/// them, so the next themed paint opens the current theme.
	/// </summary>
	public class Painter {
		static Hashtable renderers = new Hashtable();

		public static VisualStyleRenderer GetRenderer(VisualStyleElement element) {
			string key = element.ClassName + "/" + element.Part + "/" + element.State;
			VisualStyleRenderer renderer = renderers[key] as VisualStyleRenderer;
			if(renderer == null) renderers[key] = renderer = new VisualStyleRenderer(element);
			return renderer;
		}
		public static void ThemeChanged() {
			renderers.Clear();
		}
	}
}
