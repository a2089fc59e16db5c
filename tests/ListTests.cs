/*
 * Checks the change messages that repository item lists and XtraArrayList send through their
 * message centres, how null items are refused, and how range operations stop at the first refused
 * item. The logs record each batch's message names or counts, with | closing each Changed call.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Xunit;

public class ListTests {
	[Fact]
	public void ListsRaiseChangeMessagesAndFreeze() {
		RepositoryItems items = new RepositoryItems();
		string log = "";
		items.MessageCenter.Changed += delegate(object s, PropertiesChangedEventArgs e) {
			for(int i = 0; i < e.Messages.Count; i++) log += e.Messages[i].Name + ";";
			log += "|";
		};
		RepositoryItem a = new RepositoryItem(), b = new RepositoryItem();
		Assert.Equal(0, items.Add((object)a));
		items.Insert(0, b);
		Assert.Same(b, items[0]);
		Assert.Equal(-1, items.Add((object)null));
		// Adding to an empty list sends Insert and EndUpdate in one batch, Insert alone sends one,
		// and a refused null sends nothing.
		Assert.Equal("Insert;EndUpdate;|Insert;|", log);
		log = "";
		Assert.Null(items[5]);
		items.Remove(b);
		items.Clear();
		// Clear sends a Remove for each item left, here one, then Clear and EndUpdate, all in one
		// batch.
		Assert.Equal("Remove;|Remove;Clear;EndUpdate;|", log);

		items.Add((object)a);
		items.ReadOnly = true;
		items.ReadOnly = false;
		Assert.Equal(-1, items.Add((object)b));
		items.Clear();
		items.RemoveAt(0);
		Assert.Single(items);

		ChangeMessages messages = new ChangeMessages();
		Assert.Null(messages.MessageCenter);
		messages.Add(new ChangeMessage(this, "First"));
		messages.Add(new ChangeMessage(this, "Second"));
		Assert.Equal(1, messages.IndexOf("Second"));
		Assert.Equal(-1, messages.IndexOf(this));
	}

	[Fact]
	public void RangesStopAtTheFirstRefusedItem() {
		XtraArrayList list = new XtraArrayList();
		string log = "";
		list.MessageCenter.Changed += delegate(object s, PropertiesChangedEventArgs e) { log += e.Messages.Count + ";"; };
		list.AddRange(new object[] { 1, 2, null, 3 });
		Assert.Equal(2, list.Count);
		// The null stops the range, so 3 is never added, and one batch of five messages is sent.
		Assert.Equal("5;", log);
		list.RemoveRange(1, 5);
		Assert.Single(list);
		// The leading null is refused, so 4 is never inserted either.
		list.InsertRange(0, new object[] { null, 4 });
		Assert.Single(list);
		Assert.Equal("5;3;", log);
		list.InsertRange(0, new object[] { 5, null, 6 });
		Assert.Equal(2, list.Count);
		Assert.Equal("5;3;3;", log);
	}
}
