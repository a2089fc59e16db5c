/*
 * ArrayList whose additions pass through Insert and whose removals pass through RemoveAt, so each
 * element change can send an "Insert" or "Remove" message, with the element as sender, to an
 * optional message center. Bulk operations bracket their work in BeginUpdate and EndUpdate, or
 * CancelUpdate when Count did not change, and add one list-level message whose sender is the list.
 * The list can be locked read-only for good, and its indexer tolerates out-of-range indexes.
 */
namespace DevExpress.XtraEditors.Controls {
	using System;
	using System.ComponentModel;

	[ListBindable(false)]
	public class XtraArrayList : System.Collections.ArrayList {
		/// <summary>
		/// Each instance takes the next value of the shared counter as its id, so the third list
		/// created gets 2.
		/// </summary>
		static int idCounter = 0; int id;
		XtraMessageCenter messageCenter = null;
		bool readOnly = false;
		/// <summary>
		/// Read-only is one-way: once true, the setter ignores further values, and Insert,
		/// RemoveAt, Clear and the indexer setter silently do nothing.
		/// </summary>
		public bool ReadOnly { get { return readOnly; } set { if (!readOnly)readOnly = value; } }

		/// <summary>
		/// Matches by reference or by obj.Equals, so a null obj can only find a null element.
		/// </summary>
		public override int IndexOf(object obj) { 
			for (int i = 0; i < Count; i ++)
				if (this[i] == obj ||(obj != null && obj.Equals(this[i]))) return i;
			return -1;
		}

		public XtraMessageCenter MessageCenter { get { return messageCenter; } }
		public XtraArrayList() : this(false) { }
		/// <summary>
		/// Passing true leaves MessageCenter null, and every method then skips notification.
		/// </summary>
		public XtraArrayList(bool noMC) {
			id = idCounter; idCounter ++;
			if (!noMC) messageCenter = new XtraMessageCenter();
			else messageCenter = null;
		}

		/// <summary>
		/// Hook for subclasses to convert an item before it is stored; a null result makes Insert
		/// throw InvalidCastException.
		/// </summary>
		virtual protected object CreateFriendlyObject(object obj) { return obj; }
		/// <summary>
		/// Appends through Insert, so a null item or a read-only list adds nothing and returns -1;
		/// the update opened here is ended only when Count grew, otherwise cancelled.
		/// </summary>
		public override int Add(object item) {
			int i = Count;
			if (MessageCenter != null) MessageCenter.BeginUpdate();
			Insert(Count, item);
			if (Count != i) {
				if (MessageCenter != null) MessageCenter.EndUpdate();
				return i;
			}
			if (MessageCenter != null) MessageCenter.CancelUpdate();
			return -1;
		}

		public override void AddRange(System.Collections.ICollection c) {
			int count = Count;
			if (MessageCenter != null) MessageCenter.BeginUpdate();
			// InsertRange opens its own update inside this one, so the bulk add is bracketed
			// twice.
			InsertRange(Count, c);
			if (count != Count) {
				if (MessageCenter != null) {
					MessageCenter.RaiseChanged(this, "AddRange");
					MessageCenter.EndUpdate();
				}
				return;
			}
			if (MessageCenter != null) MessageCenter.CancelUpdate();
		}
		/// <summary>
		/// Removing one element at a time through RemoveAt sends a "Remove" message per element
		/// before the list-level "Clear" message.
		/// </summary>
		public override void Clear() {
			if (readOnly) return;
			if (MessageCenter != null) MessageCenter.BeginUpdate();
			while (Count > 0) RemoveAt(0);
			if (MessageCenter != null) {
				MessageCenter.RaiseChanged(this, "Clear");
				MessageCenter.EndUpdate();
			}
		}

		public override void Insert(int index, object obj) {
			// Null items and a read-only list are ignored without an error.
			if (obj == null || readOnly) return;
			object friendlyObject = CreateFriendlyObject(obj);
			if (friendlyObject != null) {
				base.Insert(index, friendlyObject);

				// The message names the object passed in, not the converted object that was
				// stored.
				if (MessageCenter != null) MessageCenter.RaiseChanged(obj, "Insert");
			}
			else throw new System.InvalidCastException();
		}

		public override void InsertRange(int index, System.Collections.ICollection c) {
			int count = Count, start = Count;
			int i = index;

			if (MessageCenter != null) MessageCenter.BeginUpdate();
			// Stops at the first item Insert skipped; items already inserted stay. Example: [a,
			// null, b] at index 0 inserts only a.
			foreach (object item in c) {
				Insert(i, item);
				if (count == Count) break;
				count = Count;
				i++;
			}
			if (start != Count) {
				if (MessageCenter != null) {
					MessageCenter.RaiseChanged(this, "InsertRange");
					MessageCenter.EndUpdate();
				}
				return;
			}
			if (MessageCenter != null) MessageCenter.CancelUpdate();
		}

		public override void Remove(object obj) {
			int i = IndexOf(obj);
			if (i != -1) RemoveAt(i);
		}

		/// <summary>
		/// Removes at the same index count times because later elements shift down; an out-of-range
		/// index leaves the list unchanged, yet the "RemoveRange" message is still raised.
		/// </summary>
		public override void RemoveRange(int index, int count) {
			if (MessageCenter != null) MessageCenter.BeginUpdate();
			for (int i = 0; i < count; i++) {
				if (index >= 0 && index < Count) RemoveAt(index);
			}
			if (MessageCenter != null) {
				MessageCenter.RaiseChanged(this, "RemoveRange");
				MessageCenter.EndUpdate();
			}
		}

		public override void RemoveAt(int index) {
			if (readOnly) return;
			// The element is read before removal so the "Remove" message can name it afterwards.
			object removedObj = this[index];
			base.RemoveAt(index);
			if (MessageCenter != null) MessageCenter.RaiseChanged(removedObj, "Remove");
		}

		/// <summary>
		/// Out-of-range reads return null instead of throwing; out-of-range or read-only writes are
		/// ignored.
		/// </summary>
		public override object this[int index] {
			get {
				if (index >= 0 && index < Count)
					return base[index];
				return null;
			}
			set {
				if (!readOnly && index >= 0 && index < Count)
					base[index] = value;
			}
		}
	}
}
