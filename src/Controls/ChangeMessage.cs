/*
 * One change notification: the object that changed and a name saying what changed.
 */
namespace DevExpress.XtraEditors.Controls {
	using System.Windows.Forms;

	public class ChangeMessage {
		public string Name;
		public object Sender;
		public ChangeMessage(object sender, string name) {
			Name = name;
			Sender = sender;
		}
	}
}
