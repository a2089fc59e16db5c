/*
 * Runs editors and repository items on a design surface hosting a form, checking that a component
 * created through the designer host hears the surface's change service only while sited, and that
 * changing an item's settings in design mode is reported with the item as the changed component.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using Xunit;

public class DesignerTests {
	[Fact]
	public void SitedEditorFollowsTheChangeServiceOfItsSite() {
		using(DesignSurface surface = new DesignSurface()) {
			surface.BeginLoad(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			IComponentChangeService changes = (IComponentChangeService)surface.GetService(typeof(IComponentChangeService));
			ProbeEdit edit = (ProbeEdit)host.CreateComponent(typeof(ProbeEdit), "edit1");
			// Cleared after creation so that only the two notifications raised next are recorded.
			edit.Changes = "";
			changes.OnComponentChanging(edit, null);
			changes.OnComponentChanged(edit, null, null, null);
			Assert.Equal("OnComponentChanging;OnComponentChanged;", edit.Changes);
			// Removing the component unsites it, after which a change notification must leave no
			// trace.
			host.Container.Remove(edit);
			edit.Changes = "";
			changes.OnComponentChanged(edit, null, null, null);
			Assert.Equal("", edit.Changes);
		}
	}

	[Fact]
	public void RepositoryItemInDesignModeReportsSettingsChanges() {
		using(DesignSurface surface = new DesignSurface()) {
			surface.BeginLoad(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			IComponentChangeService changes = (IComponentChangeService)surface.GetService(typeof(IComponentChangeService));
			RepositoryItem item = (RepositoryItem)host.CreateComponent(typeof(RepositoryItemTextEdit), "item1");
			object changed = null;
			changes.ComponentChanged += delegate(object s, ComponentChangedEventArgs e) { changed = e.Component; };
			item.Properties.Enabled = false;
			Assert.Same(item, changed);
			// The name given to the designer host becomes the item's Id.
			Assert.Equal("item1", item.Id);
		}
	}
}
