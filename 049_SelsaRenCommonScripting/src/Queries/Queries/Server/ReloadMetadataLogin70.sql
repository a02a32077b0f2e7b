SELECT [name], [isntuser], [sid], [language], [dbname], [isntgroup], [denylogin], [hasaccess], [securityadmin], [dbcreator], [diskadmin], [processadmin], [serveradmin], [setupadmin], [sysadmin]
FROM master.dbo.syslogins
{0}
