CREATE PROCEDURE [{0}].[{1}]
    @ObjectName nvarchar(256),
    @SchemaName nvarchar(256),
    @DatabaseId int,
    @ObjectType int,
    @Exclude bit
AS
BEGIN
    SET NOCOUNT ON;
    DELETE FROM {8}
    WHERE [{2}] = @ObjectName AND [{3}] = @SchemaName AND [{4}] = @DatabaseId AND [{5}] = @ObjectType;
    IF @Exclude = 1
        INSERT INTO {8} ([{2}], [{3}], [{4}], [{5}], [{6}], [{7}])
        VALUES (@ObjectName, @SchemaName, @DatabaseId, @ObjectType, SUSER_SNAME(), GETDATE());
END
