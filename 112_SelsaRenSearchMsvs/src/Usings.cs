// The menus' base class (114's, compiled in here) and the string helpers it calls unqualified (154's).
global using AddInMenuItemBase = SelsaRen.Search.Ssms.AddInMenuItemBase;
global using StringUtility = SelsaRen.Common.Formatting.Helpers.StringUtility;
// 110's text search screen and options screen, which the files name without their namespaces.
global using DatabaseTextSearchForm = SelsaRen.Search.Controls.DatabaseTextSearchForm;
global using DatabaseObjectSearchForm = SelsaRen.Search.Controls.DatabaseObjectSearchForm;
global using SearchOptionsForm = SelsaRen.Search.Forms.SearchOptionsForm;
global using ApplicationOptions = SelsaRen.Search.Options.ApplicationOptions;
// The object search window, which 112 lacks: 114's (compiled in here), and the utilities it calls: this add-in's.
global using ObjectSearchWraper = SelsaRen.Search.Ssms.ObjectSearchWraper;
global using Utils = SelsaRen.Search.Msvs.Utils;
global using ProgressSplashScreen = SelsaRen.Search.Forms.ProgressSplashScreen;
// The menus this add-in shares with 114 (compiled in here from 114's files).
global using SelsaRen.Search.Ssms.MenuItems;
// The password dialog, 107's (compiled in here).
global using PasswordForm = SelsaRen.Refactor.Msvs.PasswordForm;
