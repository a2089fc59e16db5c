namespace DevExpress.XtraEditors.Controls {
	using System;
	/// <summary>
	/// Gathers change messages and passes them to Changed listeners in one batch. While any update
	/// is open, messages are only queued.
	/// </summary>
	public class XtraMessageCenter {
		int updatesInProgress = 0;
		int doChangedInProgress = 0;
		PropertiesChangedEventHandler h = null;
		ChangeMessages allMessages;
		/// <summary>
		/// Add and remove are synchronized on the instance. Dispatch in RaiseChanged reads h
		/// without a lock.
		/// </summary>
		public event PropertiesChangedEventHandler Changed {
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] add { h = (PropertiesChangedEventHandler)Delegate.Combine(h, value); }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)] remove { h = (PropertiesChangedEventHandler)Delegate.Remove(h, value); }
		}
		public XtraMessageCenter() {
			this.allMessages = new ChangeMessages();
		}
		public void RaiseChanged(object sender, string name) {
			ChangeMessages names = new ChangeMessages();
			names.Add(new ChangeMessage(sender, name));
			RaiseChanged(sender, names);
		}
		/// <summary>
		/// Messages always go into the shared queue first. They are sent only when no update is
		/// open, so a batch sends everything queued since BeginUpdate in one call.
		/// </summary>
		public void RaiseChanged(object sender, ChangeMessages names) {
			doChangedInProgress++;
			this.allMessages.AddRange(names);
			if(updatesInProgress == 0) {
				PropertiesChangedEventArgs pe = new PropertiesChangedEventArgs(this.allMessages);
				if(h != null) {
					// The update stays open during the listener call. A change a listener raises
					// from inside the handler is queued rather than sent again re-entrantly.
					BeginUpdate();
					try { h(sender, pe); }
					finally { CancelUpdate(); }
				}
				// The queue is cleared even when there are no listeners. Messages listeners queued
				// during the callback are cleared along with the rest.
				this.allMessages.Clear();
			}
			doChangedInProgress--;
		}
		public void BeginUpdate() {
			updatesInProgress++;
		}
		/// <summary>
		/// The count is clamped at zero, so an extra CancelUpdate or EndUpdate cannot leave it
		/// negative and block later sends.
		/// </summary>
		public void CancelUpdate() {
			updatesInProgress--;
			if(updatesInProgress < 0) updatesInProgress = 0;
		}
		/// <summary>
		/// Only the call that closes the outermost update sends the queue. It adds an "EndUpdate"
		/// message, so listeners are notified even if nothing else was queued.
		/// </summary>
		public void EndUpdate() {
			CancelUpdate();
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
		/// Matches by message Name against a string argument. A non-string argument becomes null
		/// and matches a message whose Name is null.
		/// </summary>
		public override int IndexOf(object Value) {
			string name;
			string _pName = (Value as string);
			for(int n = 0; n < this.Count; n++) {
				name = this[n].Name;
				if(name == _pName) return n;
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
