CREATE PROCEDURE [{0}].[{1}]
AS
BEGIN
    --Assemble

    --Act

    --Assert

END
