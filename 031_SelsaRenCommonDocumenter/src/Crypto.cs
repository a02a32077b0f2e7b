// The files of this part call Crypto (imported from SelsaRen.Common.Misc, where no such class is); the copy with the same
// members stands in 076 as SelsaRen.Diff.Common.Crypto, so the name is pointed at it here.
global using Crypto = SelsaRen.Diff.Common.Crypto;
