namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.SsrsItems.Base
{
    using System;
    using System.IO;
    using System.Linq;
    using Enums;
    using global::SelsaRen.Common.Documenter.Classes.Objects.Ssrs.Interfaces.ReportingItems;
    using SSRSLoader;
    using SSRSLoader.Factories;
    using SSRSLoader.Interfaces;

	/// <summary>
    /// This is an SSRS item that only correlates to one object.
    /// </summary>
    public abstract class SsrsItemSingle : SsrsItem
    {
        #region Constructor(s)

        /// <summary>
        /// Creates an SSRS base item (product or file) from the URI and instance parent.
        /// </summary>
        /// <param name="type">The specific type of reportingItem.</param>
        /// <param name="parent">The parent instance.</param>
        /// <param name="itemUri">The full URI/path of the reporting item.</param>
        protected SsrsItemSingle(SsrsItemType type, SsrsInstance parent, string itemUri)
            : base(type, parent, itemUri)
        {
            // Name keeps the extension and NameWithoutExtension drops it. For "/Sales/Orders.rdl",
            // Name is "Orders.rdl", NameWithoutExtension is "Orders" and RootDirectory is
            // "\Sales", since Path.GetDirectoryName swaps in backslashes.
            this.Name = System.IO.Path.GetFileName(this.ItemUri);
            this.NameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(this.ItemUri);
            this.RootDirectory = System.IO.Path.GetDirectoryName(this.ItemUri);

            // The agent points at the item's parent directory, not at the item itself.
            // InitReportingItem has to find the item among that directory's contents.
            var agent = AgentFactory.Construct(new AgentConfiguration
            {
                Uri = this.RootDirectory
            });

            bool isFolder = agent.RootCatalogItems.Any();
            // ReportingItem is set only by the subclass here. PageName throws until that has
            // happened.
            this.InitReportingItem(agent);
        }

        #endregion Constructor(s)

        #region Properties

        /// <summary>
        /// The name of the SSRS item without its extension.
        /// </summary>
        public string NameWithoutExtension { get; }

        /// <summary>
        /// The unique page name within the overall HTML tree.
        /// </summary>
        public override string PageName
        {
            get
            {
                // The page name comes from the reporting item, not from the base cache, so it
                // follows whatever ReportingItem holds.
                return this.ReportingItem.PageName;
            }
        }

        /// <summary>
        /// The reporting item.
        /// </summary>
        public IReportingItem<SSRSLoader.Interfaces.CatalogItems.Base.ICatalogItem> ReportingItem { get; protected set; }

        /// <summary>
        /// The root directory of the SSRS item.
        /// </summary>
        public string RootDirectory { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the reporting item by using the SSRS agent and 
        /// the associated report files.
        /// </summary>
        /// <param name="agent">The SSRS agent.</param>
        protected abstract void InitReportingItem(IAgent agent);

        #endregion Methods
    }
}
