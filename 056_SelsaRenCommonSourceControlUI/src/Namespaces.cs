// namespaces the files import and that hold nothing they use
namespace DevExpress.Accessibility { }
