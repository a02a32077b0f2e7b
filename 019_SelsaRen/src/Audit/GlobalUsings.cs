// The helpers that this tree shares with the Comply tree, built in SelsaRen.Comply.Shared
global using CodeContract = SelsaRen.Comply.Shared.Helpers.CodeContract;
global using CryptoHelper = SelsaRen.Comply.Shared.Helpers.CryptoHelper;
global using FileSystemTester = SelsaRen.Comply.Shared.Helpers.FileSystemTester;
global using HexConverter = SelsaRen.Comply.Shared.HexConverter;
global using IOHelper = SelsaRen.Comply.Shared.Helpers.IOHelper;
