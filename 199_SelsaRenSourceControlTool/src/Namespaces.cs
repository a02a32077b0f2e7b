// namespaces the files import and that hold nothing they use
namespace SelsaRen.Common.SourceControl.UI.Views { }
namespace SelsaRen.SourceControl.SC.Differences { }
namespace SelsaRen.SourceControlTool.Views.Forms { }
namespace SelsaRen.Extensibility.Policy { }
