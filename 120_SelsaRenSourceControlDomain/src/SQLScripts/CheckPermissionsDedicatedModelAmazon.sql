IF IS_SRVROLEMEMBER('sysadmin') = 1 OR IS_MEMBER('db_owner') = 1
	SELECT ''
ELSE
	SELECT 'The login ' + SUSER_SNAME() + ' must be a member of db_owner in the database ' + DB_NAME() + '.'
