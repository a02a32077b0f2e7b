SELECT t1.[object_id],
	t1.[security_predicate_id],
	t1.[target_object_id],
	t1.[predicate_definition],
	t1.[predicate_type],
	t1.[operation]
FROM sys.security_predicates AS t1
