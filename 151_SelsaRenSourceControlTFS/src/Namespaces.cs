// namespaces the files import and that hold nothing they use
namespace SelsaRen.Common.Shared { }
namespace SelsaRen.Common.Shared.Helpers { }
namespace SelsaRen.Common.SourceControl.Comparers { }
namespace SelsaRen.Common.SourceControl.Interfaces.Helpers { }
