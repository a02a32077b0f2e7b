// The string helpers the files call unqualified: 154's StringUtility.
global using StringUtility = SelsaRen.Common.Formatting.Helpers.StringUtility;
