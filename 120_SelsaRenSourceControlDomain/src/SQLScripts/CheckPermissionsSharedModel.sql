IF IS_SRVROLEMEMBER('sysadmin') = 1
	SELECT ''
ELSE IF HAS_DBACCESS(N'{0}') = 0
	SELECT 'The login ' + SUSER_SNAME() + ' has no access to the database {0}.'
ELSE IF IS_MEMBER('db_owner') = 0
	SELECT 'The login ' + SUSER_SNAME() + ' must be a member of db_owner in the database ' + DB_NAME() + '.'
ELSE
	SELECT ''
