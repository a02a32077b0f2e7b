using System.ComponentModel;
using System.Reflection;
using SelsaRen.Common.NtService;
using SelsaRen.Updater.Classes;

namespace SelsaRen.Updater.NtService
{
    public class UpdaterService : NtServiceBase
    {
        /// <summary>
        ///     Service description
        /// </summary>
        internal const string SERVICE_DESCRIPTION = "Update service for SelsaRen applications";

        /// <summary>
        ///     Service display name
        /// </summary>
        internal const string SERVICE_DISPLAY_NAME = "SelsaRen Update Service";

        /// <summary>
        ///     Service name
        /// </summary>
        internal const string SERVICE_NAME = "SelsaRenUpdater";
        private IContainer components = null;

        /// <summary>
        ///     Initializes a new instance of the UpdaterService class
        /// </summary>
        public UpdaterService()
        {
            this.InitializeComponent();
            this.ServiceName = SERVICE_NAME;
        }

        /// <summary>
        /// Service description
        /// </summary>
        public override string Description
        {
            get { return SERVICE_DESCRIPTION; }
        }

        /// <summary>
        /// Service display name
        /// </summary>
        public override string DisplayName
        {
            get { return SERVICE_DISPLAY_NAME; }
        }

        /// <summary>
        /// Service name
        /// </summary>
        public override string Name
        {
            get { return SERVICE_NAME; }
        }

        public override Assembly ServiceAssembly
        {
            get { return Assembly.GetExecutingAssembly(); }
        }

        protected override void ServiceStart(string[] args)
        {
            ApplicationUpdater.Instance.Start();
        }

        protected override void ServiceStop()
        {
            ApplicationUpdater.Instance.Stop();
        }

        /// <summary>
        ///     Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ServiceName = "Service1";
        }
    }
}
