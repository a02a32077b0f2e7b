using System.ComponentModel;

namespace SelsaRen.Manage.Agent.WindowsService
{
    partial class AgentService
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ServiceName = "AgentService";
        }
    }
}
