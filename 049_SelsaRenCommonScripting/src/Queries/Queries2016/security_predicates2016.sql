SELECT t1.[object_id],
	t1.[security_predicate_id],
	t1.[target_object_id],
	t1.[predicate_definition],
	CAST(t1.[predicate_type] AS int) AS [predicate_type],
	CAST(t1.[operation] AS int) AS [operation]
FROM sys.security_predicates AS t1
