SELECT t1.[service_contract_id] AS [contract_id],
	t1.[message_type_id],
	t1.[is_sent_by_initiator],
	t1.[is_sent_by_target],
	mt.[name] AS [message_type_name]
FROM sys.service_contract_message_usages AS t1
INNER JOIN sys.service_message_types AS mt ON mt.[message_type_id] = t1.[message_type_id]
