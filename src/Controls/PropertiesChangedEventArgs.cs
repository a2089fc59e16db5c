/*
 * Event data carrying a list of change messages, built either from an existing list or from a
 * single sender and name. IsExists scans that list in order for a message with a given name.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.Windows.Forms;

	public class PropertiesChangedEventArgs : EventArgs { 
		public ChangeMessages Messages;
		public PropertiesChangedEventArgs(ChangeMessages messages) { Messages = messages; }
		public PropertiesChangedEventArgs(object sender, string name) {
			ChangeMessages msgs = new ChangeMessages(); 
			msgs.Add(new ChangeMessage(sender, name));
			Messages = msgs;
		}
		public bool IsExists(string name) {
			for (int i = 0; i < Messages.Count; i ++) {
				if(Messages[i].Name == name) return true;
			}
			return false;
		}
	};}
