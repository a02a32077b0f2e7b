// The menus' base class (114's, compiled in here) and the string helpers it calls unqualified (154's).
global using AddInMenuItemBase = SelsaRen.Search.Ssms.AddInMenuItemBase;
global using StringUtility = SelsaRen.Common.Formatting.Helpers.StringUtility;
