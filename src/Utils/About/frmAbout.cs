namespace DevExpress.Utils.About {
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// The about box: the product name and the version of the assembly that holds the given type.
	/// </summary>
	public class frmAbout : Form {
		public frmAbout(string productName, Type type) {
			Text = "About " + productName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(280, 80);
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = productName + Environment.NewLine + "Version " + type.Assembly.GetName().Version;
			Controls.Add(label);
		}
		/// <summary>
		/// A modal box is closed and disposed before this returns; otherwise the box stays open
		/// beside the caller.
		/// </summary>
		public static void Show(string productName, Type type, bool modal) {
			frmAbout form = new frmAbout(productName, type);
			if(!modal) {
				form.Show();
				return;
			}
			form.ShowDialog();
			form.Dispose();
		}
	}
}
