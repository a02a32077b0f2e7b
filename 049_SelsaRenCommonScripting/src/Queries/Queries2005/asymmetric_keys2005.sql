SELECT t1.[name],
	t1.[principal_id],
	t1.[asymmetric_key_id],
	t1.[pvt_key_encryption_type],
	t1.[pvt_key_encryption_type_desc],
	t1.[thumbprint],
	t1.[algorithm],
	t1.[algorithm_desc],
	t1.[key_length],
	t1.[sid],
	t1.[string_sid],
	t1.[public_key],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.asymmetric_keys AS t1
