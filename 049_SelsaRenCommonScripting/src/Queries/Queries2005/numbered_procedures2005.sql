SELECT t1.[object_id],
	t1.[procedure_number],
	t1.[definition]
FROM sys.numbered_procedures AS t1
