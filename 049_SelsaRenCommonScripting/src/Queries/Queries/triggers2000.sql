SELECT t1.[id] AS [trigger_id],
	t1.[parent_obj] AS [parent_id],
	OBJECTPROPERTY(t1.[id], 'ExecIsInsertTrigger') AS [is_insert_trigger],
	OBJECTPROPERTY(t1.[id], 'ExecIsUpdateTrigger') AS [is_update_trigger],
	OBJECTPROPERTY(t1.[id], 'ExecIsDeleteTrigger') AS [is_delete_trigger],
	OBJECTPROPERTY(t1.[id], 'ExecIsTriggerDisabled') AS [is_disabled],
	OBJECTPROPERTY(t1.[id], 'ExecIsInsteadOfTrigger') AS [is_instead_of_trigger],
	OBJECTPROPERTY(t1.[id], 'ExecIsFirstDeleteTrigger') AS [is_first_delete],
	OBJECTPROPERTY(t1.[id], 'ExecIsFirstInsertTrigger') AS [is_first_insert],
	OBJECTPROPERTY(t1.[id], 'ExecIsFirstUpdateTrigger') AS [is_first_update],
	OBJECTPROPERTY(t1.[id], 'ExecIsLastDeleteTrigger') AS [is_last_delete],
	OBJECTPROPERTY(t1.[id], 'ExecIsLastInsertTrigger') AS [is_last_insert],
	OBJECTPROPERTY(t1.[id], 'ExecIsLastUpdateTrigger') AS [is_last_update]
FROM dbo.sysobjects AS t1
WHERE t1.[xtype] = 'TR'
