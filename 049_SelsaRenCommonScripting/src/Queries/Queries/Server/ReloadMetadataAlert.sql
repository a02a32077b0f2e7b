SELECT sa.[id], sa.[name], sa.[event_source], sa.[message_id], sa.[severity], sa.[enabled], sa.[delay_between_responses],
	sa.[last_occurrence_date], sa.[last_occurrence_time], sa.[last_response_date], sa.[last_response_time], sa.[notification_message],
	sa.[include_event_description], sa.[database_name], sa.[event_description_keyword], sa.[occurrence_count], sa.[count_reset_date],
	sa.[count_reset_time], sa.[job_id], j.[name] AS [job_name], sa.[has_notification], sa.[performance_condition], c.[name] AS [category_name],
	CASE WHEN sa.[performance_condition] IS NOT NULL THEN 2 ELSE 1 END AS [type]
FROM msdb.dbo.sysalerts AS sa
LEFT JOIN msdb.dbo.sysjobs AS j ON j.[job_id] = sa.[job_id]
LEFT JOIN msdb.dbo.syscategories AS c ON c.[category_id] = sa.[category_id]
{0}
