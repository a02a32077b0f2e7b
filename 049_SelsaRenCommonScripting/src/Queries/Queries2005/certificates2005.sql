SELECT t1.[certificate_id],
	t1.[name] AS [certificate_name],
	t1.[principal_id],
	t1.[pvt_key_encryption_type],
	t1.[is_active_for_begin_dialog],
	t1.[issuer_name],
	t1.[cert_serial_number],
	t1.[subject],
	t1.[expiry_date],
	t1.[start_date],
	t1.[attested_by],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.certificates AS t1
