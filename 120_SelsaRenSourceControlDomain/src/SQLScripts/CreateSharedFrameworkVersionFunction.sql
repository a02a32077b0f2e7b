CREATE FUNCTION [SelsaRen_SourceControl].[FrameworkVersion]()
RETURNS decimal(18, 2)
AS
BEGIN
	RETURN {0}
END
