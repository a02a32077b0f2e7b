using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace SelsaRen.Common.UI.Classes
{
	/// <summary>
	/// The Resources ribbon page of the product consoles: help, product page, send logs, about and activate. The product
	/// reacts to about, activate and send logs through the events; help and the product page open their links.
	/// </summary>
	public class ResourcesTab
	{
		private readonly RibbonControl m_ribbon;
		private readonly Form m_ribbonOwner;
		private readonly string m_helpUrl;
		private readonly string m_productPage;

		public ResourcesTab(RibbonControl ribbon, Form ribbonOwner, string helpUrl, string productPage)
		{
			m_ribbon = ribbon;
			m_ribbonOwner = ribbonOwner;
			m_helpUrl = helpUrl;
			m_productPage = productPage;
		}

		public event Action AboutClicked;
		public event Action ActivateClicked;
		public event Action SendLogsClicked;
		public event Func<LogFilesCollector.CollectAdditionalLogs> OnCollectAdditionalLogs;

		public RibbonPage ResourcePage { get; private set; }

		/// <summary>
		/// Adds the Resources page to the ribbon; the activate button is shown only when showActivate is set.
		/// </summary>
		public void GenerateResourcesTab(bool showActivate = true)
		{
			BarButtonItem help = CreateButton("Help", Icons.Help, () => WebUtils.OpenBrowser(m_helpUrl));
			BarButtonItem productPage = CreateButton("Product page", Icons.ProductPage, () => WebUtils.OpenBrowser(m_productPage));
			BarButtonItem sendLogs = CreateButton("Send logs", Icons.SendLogs, SendLogs);
			BarButtonItem about = CreateButton("About", Icons.About, () => AboutClicked?.Invoke());
			BarButtonItem activate = CreateButton("Activate", Icons.Activate, () => ActivateClicked?.Invoke());
			m_ribbon.Items.AddRange(new BarItem[] { help, productPage, sendLogs, about, activate });

			var support = new RibbonPageGroup { Text = "Support" };
			support.ItemLinks.Add(help);
			support.ItemLinks.Add(productPage);
			support.ItemLinks.Add(sendLogs);
			var information = new RibbonPageGroup { Text = "Information" };
			information.ItemLinks.Add(about);
			if (showActivate)
				information.ItemLinks.Add(activate);

			ResourcePage = new RibbonPage { Text = "Resources" };
			ResourcePage.Groups.AddRange(new[] { support, information });
			m_ribbon.Pages.Add(ResourcePage);
		}

		private void SendLogs()
		{
			SendLogsClicked?.Invoke();
			if (OnCollectAdditionalLogs == null)
				return;
			using (var form = new Forms.SendLogsForm(null))
			{
				form.OnCollectAdditionalLogs += OnCollectAdditionalLogs();
				form.ShowDialog(m_ribbonOwner);
			}
		}

		private BarButtonItem CreateButton(string caption, Icons icon, Action click)
		{
			var button = new BarButtonItem { Caption = caption, RibbonStyle = RibbonItemStyles.Large };
			button.ImageOptions.Image = icon.Ribbon();
			button.ItemClick += (sender, e) => click();
			return button;
		}
	}
}
