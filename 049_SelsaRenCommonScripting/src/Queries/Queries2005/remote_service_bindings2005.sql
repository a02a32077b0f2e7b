SELECT t1.[name],
	t1.[remote_service_binding_id],
	t1.[principal_id],
	t1.[remote_service_name],
	t1.[service_contract_id],
	t1.[remote_principal_id],
	t1.[is_anonymous_on],
	USER_NAME(t1.[principal_id]) AS [principal_name],
	USER_NAME(t1.[remote_principal_id]) AS [user_name]
FROM sys.remote_service_bindings AS t1
