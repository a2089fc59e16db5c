/*
 * Checks the repository and manager: items created by kind name get numbered ids and join the
 * repository's container, names take over from ids, connected items resist removal, and disposing
 * the repository unsites its items. Other tests create a text edit kind through the manager, check
 * that its editor draws text inside an unchanged border, and load extra kinds from a list file in
 * a separate application domain. The types at the end supply the kind that file names, whose
 * toolbox item gives an 8-pixel icon.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Manager;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using Xunit;

public class RepositoryTests {
	[Fact]
	public void RepositoryNamesItemsAndKeepsThemInItsContainer() {
		Container container = new Container();
		PersistentRepository repository = new PersistentRepository();
		container.Add(repository);
		int added = 0;
		repository.EditorAdded += delegate { added++; };
		// Ids are the kind name plus a counter per kind, so two TextEdit items become TextEdit1
		// and TextEdit2, and plain settings give BaseEdit1 from their ClassName.
		RepositoryItem first = repository.Items.Add("TextEdit"), second = repository.Items.Add("TextEdit");
		RepositoryItem plain = repository.Items.Add(new PersistentBaseEdit());
		// An unknown kind returns null and raises no EditorAdded.
		Assert.Null(repository.Items.Add("NoSuchKind"));
		Assert.Equal(3, added);
		Assert.Equal("TextEdit1", first.Id);
		Assert.Equal("TextEdit2", second.Id);
		Assert.Equal("BaseEdit1", plain.Id);
		Assert.Same(second, repository.Items["TextEdit2"]);
		Assert.Null(repository.Items["TextEdit3"]);
		// The container holds the repository and its three items.
		Assert.Equal(4, container.Components.Count);

		// A name already used as another item's id is ignored, an unused name replaces the id for
		// lookups, and an empty name brings back the generated id.
		second.Name = "TextEdit1";
		Assert.Equal("TextEdit2", second.Id);
		second.Name = "Mine";
		Assert.Same(second, repository.Items["Mine"]);
		first.Name = "";
		Assert.Equal("TextEdit1", first.Id);

		// Connect succeeds once per object, and while connected the item cannot be removed.
		Assert.True(first.Connect(this));
		Assert.False(first.Connect(this));
		Assert.False(repository.Items.Remove(first));
		Assert.True(first.Disconnect(this));
		// In one batch the removal applies to the removed item only, not to the renamed one.
		repository.Items.MessageCenter.BeginUpdate();
		Assert.True(repository.Items.Remove(first));
		second.Name = "Other";
		repository.Items.MessageCenter.EndUpdate();
		// Once the batch ends, the removed item is unsited and leaves the container.
		Assert.Null(first.Site);
		Assert.Equal(3, container.Components.Count);

		second.Connect(this);
		// Disposing the repository unsites every item, even a connected one, and empties the
		// container.
		repository.Dispose();
		Assert.Null(second.Site);
		Assert.Null(plain.Site);
		Assert.Empty(container.Components);
	}

	[Fact]
	public void ManagerListsTextEditWithIconAndCreatesIt() {
		PersistentManagerItem kind = PersistentManager.Items[PersistentManager.IndexOf("TextEdit")];
		Assert.Equal(new Size(16, 16), kind.Image.Size);
		PersistentBaseEdit settings = PersistentManager.CreatePersistent("TextEdit");
		Assert.IsType<PersistentTextEdit>(settings);
		// Each call builds a fresh settings object, and lookup by name is case-sensitive.
		Assert.NotSame(settings, PersistentManager.CreatePersistent("TextEdit"));
		Assert.IsType<TextEdit>(settings.CreateEditor());
		Assert.IsType<RepositoryItemTextEdit>(settings.CreateRepositoryItem());
		Assert.Null(PersistentManager.CreatePersistent("textedit"));
		PersistentManager.Items.Clear();
		// After Clear the next lookup finds TextEdit at index 0 again.
		Assert.Equal(0, PersistentManager.IndexOf("TextEdit"));
	}

	[Fact]
	public void TextEditShowsItsValueInsideItsBorder() {
		PersistentRepository repository = new PersistentRepository();
		BaseEdit edit = repository.Items.Add("TextEdit").Properties.CreateEditor();
		// An empty value gives a baseline with no dark pixels inside the two-pixel margin.
		edit.EditValue = "";
		using(Form form = Screen.Show(new Button(), edit)) {
			Bitmap empty = Screen.Grab(edit);
			edit.EditValue = "WWWW";
			Bitmap shown = Screen.Grab(edit);
			Assert.Equal(0, DarkPixels(empty));
			Assert.True(DarkPixels(shown) > 20);
			// The border is the same with and without the text.
			for(int y = 0; y < edit.Height; y++)
				for(int x = 0; x < 2; x++) {
					Assert.Equal(empty.GetPixel(x, y), shown.GetPixel(x, y));
					Assert.Equal(empty.GetPixel(edit.Width - 1 - x, y), shown.GetPixel(edit.Width - 1 - x, y));
				}
		}
	}
	/// <summary>
	/// Counts pixels darker than 0.3 brightness, skipping a two-pixel frame so the border is not
	/// counted.
	/// </summary>
	static int DarkPixels(Bitmap b) {
		int count = 0;
		for(int x = 2; x < b.Width - 2; x++)
			for(int y = 2; y < b.Height - 2; y++)
				if(b.GetPixel(x, y).GetBrightness() < 0.3f) count++;
		return count;
	}

	[Fact]
	public void ManagerAddsTheKindsOfItsListFile() {
		string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), cwd = Environment.CurrentDirectory;
		Directory.CreateDirectory(dir);
		// On Mono the system directory is empty and the reader takes "\\" as a separator, so the list
		// file is read from the working directory.
		File.WriteAllText(Path.Combine(dir, "DevExpress.XtraEditors.List.Xml"), "<List>" +
			"<RepositoryItem assembly='Editors.Tests' type='RepositoryItemNoteEdit'/>" +
			"<RepositoryItem assembly='DevExpress.XtraEditors' type='DevExpress.XtraEditors.Repository.RepositoryItemTextEdit'/>" +
			"<RepositoryItem assembly='Editors.Tests' type='NoSuchType'/>" +
			"<RepositoryItem type='RepositoryItemNoteEdit'/></List>");
		// Static lists are per application domain, so the manager loads its kinds from scratch in
		// the new domain, and the result comes back through domain data.
		AppDomain domain = AppDomain.CreateDomain("list", null, AppDomain.CurrentDomain.SetupInformation);
		try {
			Environment.CurrentDirectory = dir;
			domain.DoCallBack(ListKinds);
			// Only two kinds appear: the text edit with its 16-pixel icon and the note edit with
			// its 8-pixel toolbox bitmap; the other two entries add no kind.
			Assert.Equal("TextEdit 16;NoteEdit 8;", domain.GetData("kinds"));
		}
		finally {
			Environment.CurrentDirectory = cwd;
			AppDomain.Unload(domain);
			Directory.Delete(dir, true);
		}
	}
	/// <summary>
	/// Runs inside the other domain, so it is static and returns its result through domain data.
	/// </summary>
	static void ListKinds() {
		string kinds = "";
		foreach(PersistentManagerItem item in PersistentManager.Items) kinds += item.EditorName + " " + item.Image.Width + ";";
		AppDomain.CurrentDomain.SetData("kinds", kinds);
	}
}

/// <summary>A kind named in the list file, with its icon from a toolbox item.</summary>
public class RepositoryItemNoteEdit : RepositoryItem {
	protected override void CreatePropertiesCore() { PropertiesCore = new PersistentNoteEdit(); }
}
[ToolboxItem(typeof(NoteToolboxItem))]
public class PersistentNoteEdit : PersistentBaseEdit {
}
public class NoteToolboxItem : ToolboxItem {
	/// <summary>
	/// An 8 by 8 bitmap, which the list test reads as the note kind's icon width.
	/// </summary>
	public NoteToolboxItem() { Bitmap = new Bitmap(8, 8); }
}
