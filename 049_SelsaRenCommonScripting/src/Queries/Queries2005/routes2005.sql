SELECT t1.[route_id],
	t1.[name],
	t1.[principal_id],
	t1.[remote_service_name],
	t1.[broker_instance],
	t1.[lifetime],
	t1.[address],
	t1.[mirror_address],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.routes AS t1
