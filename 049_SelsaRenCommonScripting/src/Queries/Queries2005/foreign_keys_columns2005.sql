SELECT t1.[constraint_object_id],
	t1.[constraint_column_id],
	t1.[parent_object_id],
	t1.[parent_column_id],
	t1.[referenced_object_id],
	t1.[referenced_column_id]
FROM sys.foreign_key_columns AS t1
