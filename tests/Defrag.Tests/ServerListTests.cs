using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using SelsaRen.Defrag.UI;
using Xunit;

namespace Defrag.Tests
{
	// The dialog the console's licence check opens when the repository holds more servers than the licence allows.
	public class ServerListTests
	{
		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control below in All(child))
					yield return below;
			}
		}

		// Three servers and one allowed: OK stays off until two are ticked for removal, and the ticked ones are what
		// the console removes; unticking one takes it off the list again.
		[Fact]
		public void OkWaitsUntilTheServersBeyondTheLicenceAreTickedForRemoval()
		{
			using (var form = new ServerListManagementForm())
			{
				form.Servers = new[] { "SALES", "HR", "STOCK" };
				form.ServersAllowed = 1;
				form.Show();
				var list = All(form).OfType<CheckedListBoxControl>().Single();
				var ok = All(form).OfType<SimpleButton>().Single(b => b.DialogResult == DialogResult.OK);
				Assert.False(ok.Enabled);

				list.SetItemChecked(0, true);
				Application.DoEvents();
				Assert.False(ok.Enabled);
				list.SetItemChecked(2, true);
				Application.DoEvents();
				Assert.True(ok.Enabled);
				Assert.Equal(new[] { "SALES", "STOCK" }, form.ServersToRemove.ToArray());

				list.SetItemChecked(0, false);
				Application.DoEvents();
				Assert.False(ok.Enabled);
				Assert.Equal(new[] { "STOCK" }, form.ServersToRemove.ToArray());
			}
		}
	}
}
