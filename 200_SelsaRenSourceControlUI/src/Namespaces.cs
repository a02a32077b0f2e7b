// namespaces the files import and that hold nothing they use
namespace SelsaRen.SourceControlUI.UI.Forms.Utility { }
namespace SelsaRen.SourceControlUI.API.Events { }
namespace SelsaRen.Common.Scripting.Interfaces { }
namespace SelsaRen.SourceControl.Core.Serializer { }
namespace SelsaRen.SourceControlTool.PM.DescriptorManager { }
namespace DevExpress.XtraEditors.Container { }
