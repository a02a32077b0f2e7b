SELECT j.[job_id], j.[name]
FROM msdb.dbo.sysjobs AS j
