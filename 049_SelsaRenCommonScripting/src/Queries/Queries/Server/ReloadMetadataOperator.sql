SELECT so.[id], so.[name], so.[enabled], so.[email_address], so.[last_email_date], so.[last_email_time], so.[pager_address],
	so.[last_pager_date], so.[last_pager_time], so.[weekday_pager_start_time], so.[weekday_pager_end_time], so.[saturday_pager_start_time],
	so.[saturday_pager_end_time], so.[sunday_pager_start_time], so.[sunday_pager_end_time], so.[pager_days], so.[netsend_address],
	so.[last_netsend_date], so.[last_netsend_time], c.[name] AS [category_name]
FROM msdb.dbo.sysoperators AS so
LEFT JOIN msdb.dbo.syscategories AS c ON c.[category_id] = so.[category_id]
{0}
