// The string helpers the files call unqualified: 154's StringUtility.
global using StringUtility = SelsaRen.Common.Formatting.Helpers.StringUtility;
// Older names of 105's and 154's types, which these files still use: the Refactor facade and the formatting profiles and their collection.
global using RefactorWrapper = SelsaRen.Refactor.AddinWrapper;
global using FormatOptionsProfile2 = SelsaRen.Common.Formatting.Formatting.FormattingOptions;
global using FormattingOptionsProfile2 = SelsaRen.Common.Formatting.Formatting.FormattingOptions;
global using FormattingOptionsProfileCollection = SelsaRen.Common.Formatting.Formatting.FormattingOptionsCollection;
