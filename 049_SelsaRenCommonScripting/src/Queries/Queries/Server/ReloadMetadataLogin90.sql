SELECT t1.[name], CASE WHEN t1.[type] = 'U' THEN 1 ELSE 0 END AS [isntuser], t1.[sid], t1.[default_language_name] AS [language],
	t1.[default_database_name] AS [dbname], CASE WHEN t1.[type] = 'G' THEN 1 ELSE 0 END AS [isntgroup], l.[denylogin], l.[hasaccess], l.[bulkadmin],
	l.[securityadmin], l.[dbcreator], l.[diskadmin], l.[processadmin], l.[serveradmin], l.[setupadmin], l.[sysadmin],
	sl.[is_expiration_checked], sl.[is_policy_checked], c.[name] AS [certificate_name]
FROM (SELECT * FROM sys.server_principals WHERE [type] IN ('S', 'U', 'G', 'C', 'K')) AS t1
LEFT JOIN master.dbo.syslogins AS l ON l.[sid] = t1.[sid]
LEFT JOIN sys.sql_logins AS sl ON sl.[principal_id] = t1.[principal_id]
LEFT JOIN master.sys.certificates AS c ON c.[sid] = t1.[sid]
{0}
