SELECT t1.[service_id],
	t1.[service_contract_id] AS [contract_id],
	sc.[name] AS [contract_name]
FROM sys.service_contract_usages AS t1
INNER JOIN sys.service_contracts AS sc ON sc.[service_contract_id] = t1.[service_contract_id]
