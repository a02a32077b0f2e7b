SELECT t1.[stoplist_id] AS [id],
	t1.[name],
	t1.[create_date],
	t1.[principal_id],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.fulltext_stoplists AS t1
