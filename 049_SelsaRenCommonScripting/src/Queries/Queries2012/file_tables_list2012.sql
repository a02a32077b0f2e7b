SELECT t1.[object_id]
FROM sys.filetables AS t1
