// The string helpers the files call unqualified: 154's StringUtility.
global using StringUtility = SelsaRen.Common.Formatting.Helpers.StringUtility;
// 110's search screens, options, options screen and splash screen, which the files name without their namespaces (they
// stood in the search core's own namespace in the older generation).
global using DatabaseObjectSearchForm = SelsaRen.Search.Controls.DatabaseObjectSearchForm;
global using DatabaseTextSearchForm = SelsaRen.Search.Controls.DatabaseTextSearchForm;
global using ApplicationOptions = SelsaRen.Search.Options.ApplicationOptions;
global using SearchOptionsForm = SelsaRen.Search.Forms.SearchOptionsForm;
global using ProgressSplashScreen = SelsaRen.Search.Forms.ProgressSplashScreen;
