using System;

namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// to enumerate all types of objects which need
	/// to be proceseed separately
	/// </summary>
	public enum SQLObjectTypes
	{
		/// <summary>
		/// Values are powers of two so that several kinds can be combined, for example Table|View =
		/// 5.
		/// </summary>
		Table=1		,
		Proc=2		,
		View=4		,
		Function=8	,
		Type=16		,
		Default=32	,
		Rule=64		,				
		User=128		,
		Role=256		,
		Trigger=512	,
		AppRole=1024
	}
}
