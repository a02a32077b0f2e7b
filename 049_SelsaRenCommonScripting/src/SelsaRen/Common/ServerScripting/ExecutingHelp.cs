/*
 * Defines numeric codes for server job, schedule and alert properties. Only AlertNotification and
 * JobScheduleFrequencyType carry the Flags attribute, so only those print combined values as
 * member names.
 */
using System;

namespace SelsaRen.Common.ServerScripting
{
	[Flags]
	public enum AlertNotification
	{
		None = 0x0000,
		Email = 0x0001,
		Pager = 0x0002,
		Netsend = 0x0004,
	}

	public enum AlertType
	{
		None = 0x0000,
		SqlServerEvent = 0x0001,
		SqlServerPerfomance = 0x0002,
		WMIEvent = 0x0004,
	}

	public enum ExecutionStatus
	{
		Unknown = 0x0000,
		Executing = 0x0001,
		WaitingForThread = 0x0002,
		BetweenRetries = 0x0003,
		Idle = 0x0004,
		Suspended = 0x0005,
		PerformingCompletitionActions = 0x0007,
	}

	public enum FrequencySubDayType
	{
		Unknown = 0x0000,
		Once = 0x0001,
		Minutes = 0x0004,
		Hours = 0x0008,
	}

	public enum JobRunStatus
	{
		Failed = 0x0000,
		Succeeded = 0x0001,
		RetryStep = 0x0002,
		Canceled = 0x0003,
		InProgress = 0x0004,
		Unknown = 0x0005,
	}

	[Flags]
	public enum JobScheduleFrequencyType
	{
		Unknown = 0x0000,
		Once = 0x0001,
		Daily = 0x0004,
		Weekly = 0x0008,
		Monthly = 0x0010,
		MonthlyRelative = 0x0020,
		RunServiceStarts = 0x0040,
		OnIdle = 0x0080,
	}

	/// <summary>
	/// NoTargetServers is 0 though listed last, so it is the default JobType value.
	/// </summary>
	public enum JobType
	{
		Local = 0x0001,
		Multiserver = 0x0002,
		NoTargetServers = 0x0000,
	}

	/// <summary>
	/// JobCompletes (3) equals JobSucceeds | JobFails (1 | 2) numerically, although this enum has
	/// no Flags attribute.
	/// </summary>
	public enum LoggingCircumstances
	{
		Never = 0x0000,
		JobSucceeds = 0x0001,
		JobFails = 0x0002,
		JobCompletes = 0x0003,
	}

	public enum RelativeInterval
	{
		Unknown = 0x0000,
		First = 0x0001,
		Second = 0x0002,
		Third = 0x0004,
		Fourth = 0x0008,
		Last = 0x0010,
	}
}
