// Namespaces that files of this part import but take no type from; declared so that their using directives resolve.
namespace SelsaRen.Audit.UI.Shared.Helpers { }
namespace SelsaRen.Audit.UI.Shared.Extensions { }
namespace SelsaRen.Audit.UI.Shared.Classes.Windows { }
namespace SelsaRen.Audit.Reports.Shared.GUI { }
namespace SelsaRen.Audit.Shared.Config.V6 { }
namespace SelsaRen.Audit.Shared.Utils { }
namespace SelsaRen.Audit.Crd.Api { }
namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertsHistory.Dialogs { }
namespace SelsaRen.Audit.Crd.Api.Helpers { }
namespace SelsaRen.Audit.UI.Shared.Data.AR { }
namespace SelsaRen.Audit.UI.Shared.Features.Alerts { }
namespace SelsaRen.Audit.UI.Shared.Features.Reports { }
namespace SelsaRen.Activation.UI.Controls { }
namespace SelsaRen.Common.UI.Extensions { }
namespace SelsaRen.Crd.UI.Controls.Subscriptions.Alerts { }
namespace SelsaRen.Audit.UI.Shared.Controls.Alerts.AlertWizard.ViewModel { }
namespace SelsaRen.Audit.UI.Shared.Data.UserDataSource { }
