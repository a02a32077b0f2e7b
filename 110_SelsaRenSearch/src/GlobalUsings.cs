// The search screens' designers name 105's information tip without its namespace.
global using InfoTip = SelsaRen.Refactor.Controls.InfoTip;
// The grid's focus style, which 105's tree-list stand-in also names.
global using DrawFocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle;
// The search options, which the screens' older half imports beside 105's options of the same name.
global using ApplicationOptions = SelsaRen.Search.Options.ApplicationOptions;
// The tree-list events the text search screen handles, which its files name without their namespace.
global using NodeEventArgs = DevExpress.XtraTreeList.NodeEventArgs;
global using GetSelectImageEventArgs = DevExpress.XtraTreeList.GetSelectImageEventArgs;
