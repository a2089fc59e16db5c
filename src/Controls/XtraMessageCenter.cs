/*
 * Collects change messages and hands them to Changed subscribers, holding them back while updates
 * are in progress. RaiseChanged appends to a shared pending list and dispatches only when the
 * update counter is zero. BeginUpdate, EndUpdate and CancelUpdate move that counter, and EndUpdate
 * flushes the batch once the counter returns to zero.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	public class XtraMessageCenter {
		int updatesInProgress = 0;
		int doChangedInProgress = 0;
		PropertiesChangedEventHandler changedHandler = null;
		ChangeMessages allMessages;
		/// <summary>
		/// Add and remove are synchronized on the instance. Dispatch in RaiseChanged reads
		/// changedHandler without a lock.
		/// </summary>
		public event PropertiesChangedEventHandler Changed {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { changedHandler = (PropertiesChangedEventHandler)Delegate.Combine(changedHandler, value); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { changedHandler = (PropertiesChangedEventHandler)Delegate.Remove(changedHandler, value); }
		}
		public XtraMessageCenter() {
			this.allMessages = new ChangeMessages();
		}
		public void RaiseChanged(object sender, string name) {
			ChangeMessages messages = new ChangeMessages();
			messages.Add(new ChangeMessage(sender, name));
			RaiseChanged(sender, messages);
		}
		public void RaiseChanged(object sender, ChangeMessages messages) {
			doChangedInProgress++;
			this.allMessages.AddRange(messages);
			if(updatesInProgress == 0) {
				PropertiesChangedEventArgs pe = new PropertiesChangedEventArgs(this.allMessages);
				if(changedHandler != null) {
					// Holding an update open during dispatch means a RaiseChanged from inside a
					// handler only appends to the pending list, and the Clear below empties that
					// list as well.
					BeginUpdate();
					try { changedHandler(sender, pe); }
					finally { CancelUpdate(); }
				}
				this.allMessages.Clear();
			}
			doChangedInProgress--;
		}
		public void BeginUpdate() {
			updatesInProgress++;
		}
		public void CancelUpdate() {
			updatesInProgress--;
			if(updatesInProgress < 0) updatesInProgress = 0;
		}
		public void EndUpdate() {
			CancelUpdate();
			// Reaching zero raises a single "EndUpdate" message, which goes out together with
			// every message queued during the batch.
			if(updatesInProgress == 0) RaiseChanged(this, "EndUpdate");
		}
		public int RecursionDepth {
			get { return updatesInProgress; }
		}
		public int MessagesCount {
			get { return allMessages.Count; }
		}
	}
	public class PersistentManagerItems: XtraArrayList {
		public new DevExpress.XtraEditors.Manager.PersistentManagerItem this[int index] {
			get { return base[index] as DevExpress.XtraEditors.Manager.PersistentManagerItem; }
			set { base[index] = value; }
		}
	}
	public class ChangeMessages : XtraArrayList {
		/// <summary>
		/// Matches messages by Name against a string. Any non-string value is compared as null, and
		/// the first match wins.
		/// </summary>
		public override int IndexOf(object value) {
			string name = value as string;
			for(int n = 0; n < this.Count; n++) {
				if(this[n].Name == name) return n;
			}
			return -1;
		}
		public new ChangeMessage this[int index] { 
			get { return base[index] as ChangeMessage; }
			set { base[index] = value; }
		}
		public ChangeMessages() : this(true) {}
		internal ChangeMessages(bool noMC): base(true) {}
	}
}
