// The helpers that the Audit tree shares with the Comply tree, built in SelsaRen.Comply.Shared
global using CryptoHelper = SelsaRen.Comply.Shared.Helpers.CryptoHelper;
global using HexConverter = SelsaRen.Comply.Shared.HexConverter;
