using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace Example {
	/// <summary>
	/// Puts two editors on a form: a TextEdit made from a repository item of the TextEdit kind,
	/// and a second TextEdit with a 3D border whose Validate handler shows the validated value in
	/// the title bar when it loses focus.
	/// </summary>
	static class Program {
		[STAThread]
		static void Main() {
			Form form = new Form();
			form.Text = "Editors";
			form.ClientSize = new Size(260, 76);
			PersistentRepository repository = new PersistentRepository();
			form.Disposed += delegate { repository.Dispose(); };
			RepositoryItem item = repository.Items.Add("TextEdit");

			BaseEdit first = item.Properties.CreateEditor();
			first.SetBounds(12, 12, 236, 0);
			first.EditValue = "Made from " + item.Id;

			BaseEdit second = new TextEdit();
			second.Properties.BorderStyle = BorderStyles.Style3D;
			second.SetBounds(12, 44, 236, 0);
			second.Properties.FormatString = "D";
			second.EditValue = DateTime.Today;
			second.Validate += delegate(object sender, ValidateEventArgs e) {
				form.Text = "Validated " + second.Text;
			};

			form.Controls.Add(first);
			form.Controls.Add(second);
			Application.Run(form);
		}
	}
}
