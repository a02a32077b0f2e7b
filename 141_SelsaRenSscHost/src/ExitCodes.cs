namespace SelsaRen.Ssc.Host
{
	/// <summary>
	/// Process exit codes of the --add and --remove switches.
	/// </summary>
	enum ExitCodes
	{
		OK = 0,
		UNHANDLED_EXCEPTION = -2,
		INCORRECT_NUMBER_OF_ARGUMENTS = -3
	}
}
