SELECT t1.[service_contract_id] AS [contract_id],
	t1.[name] AS [contract_name],
	t1.[principal_id],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.service_contracts AS t1
