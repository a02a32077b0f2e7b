using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI;
using Xunit;

namespace Defrag.Tests
{
	// MainForm's report time range: an end date before the start is rolled back to the end date held before.
	public class ReportRangeTests
	{
		private sealed class Statistics : DbSet<IndexStatisticsEntry>, IQueryable<IndexStatisticsEntry>
		{
			private readonly IQueryable<IndexStatisticsEntry> m_rows;
			public Statistics(params IndexStatisticsEntry[] rows) { m_rows = rows.AsQueryable(); }
			Expression IQueryable.Expression => m_rows.Expression;
			Type IQueryable.ElementType => m_rows.ElementType;
			IQueryProvider IQueryable.Provider => m_rows.Provider;
			IEnumerator<IndexStatisticsEntry> IEnumerable<IndexStatisticsEntry>.GetEnumerator() => m_rows.GetEnumerator();
			IEnumerator IEnumerable.GetEnumerator() => m_rows.GetEnumerator();
		}

		// Answers every call on an interface by the called member's name.
		private sealed class Answering : RealProxy
		{
			private readonly Func<string, object> m_answer;
			public Answering(Type type, Func<string, object> answer) : base(type) { m_answer = answer; }
			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				return new ReturnMessage(m_answer(call.MethodName), null, 0, call.LogicalCallContext, call);
			}
		}

		[Fact]
		public void EndBeforeStart_WithNoEndSetBefore_IsRolledBackOnce()
		{
			var statistics = new Statistics(new IndexStatisticsEntry { DateTime = new DateTime(2026, 3, 1) }, new IndexStatisticsEntry { DateTime = new DateTime(2026, 3, 20) });
			var context = (IDataContext)new Answering(typeof(IDataContext), name => name == "get_IndexStatisticsEntries" ? statistics : null).GetTransparentProxy();
			// The console's settings version, so the form does not save the settings when it is made.
			Type locator = typeof(MainForm).Assembly.GetType("SelsaRen.Defrag.UI.ServiceLocator");
			typeof(MainForm).Assembly.GetType("SelsaRen.Defrag.UI.Program").GetProperty("Services", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.SetValue(null, Activator.CreateInstance(locator, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { new Settings { Version = 18 }, null }, null));
			using (var form = new MainForm())
			{
				Func<string, FieldInfo> field = name => typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
				var from = (BarEditItem)field("barEditItemReportFrom").GetValue(form);
				var to = (BarEditItem)field("barEditItemReportTo").GetValue(form);
				field("m_dataContextFactory").SetValue(form, new Answering(typeof(IDataContextFactory), name => context).GetTransparentProxy());
				// A counter ahead of the handler stops the handler after 20 changes, so a rollback that never settles ends.
				var handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "BarEditItemReportTo_EditValueChanged");
				int raised = 0;
				to.EditValueChanged -= handler;
				to.EditValueChanged += (s, e) => { if (++raised == 20) to.EditValueChanged -= handler; };
				to.EditValueChanged += handler;
				// The start is set while no end is (the reports page opened before any statistics existed), then an earlier end:
				// the end goes back to unset, two changes, each rollback message closed.
				var timer = new Timer { Interval = 50 };
				timer.Tick += (s, e) => { foreach (var box in Application.OpenForms.OfType<XtraMessageBox.MessageBoxForm>().Where(f => f.Visible).ToArray()) box.Close(); };
				timer.Start();
				try
				{
					from.EditValue = new DateTime(2026, 3, 10);
					to.EditValue = new DateTime(2026, 3, 5);
				}
				finally
				{
					timer.Dispose();
				}

				Assert.Equal(2, raised);
				Assert.Equal(DateTime.MinValue, field("m_reportsToDateTime").GetValue(form));
			}
		}
	}
}
