CREATE PROCEDURE [{0}].[{1}]
    @ObjectName nvarchar(256),
    @SchemaName nvarchar(256),
    @DatabaseId int,
    @ObjectType int,
    @IsCheckedOut bit,
    @IsLocked bit,
    @IsEdited bit,
    @DatabaseUser nvarchar(256)
AS
BEGIN
    SET NOCOUNT ON;
    UPDATE {2}
    SET [{3}] = @IsCheckedOut, [{4}] = @IsLocked, [{5}] = @IsEdited, [{6}] = @DatabaseUser
    WHERE [{7}] = @ObjectName AND [{8}] = @SchemaName AND [{9}] = @DatabaseId AND [{10}] = @ObjectType;
    IF @@ROWCOUNT = 0
        INSERT INTO {2} ([{7}], [{8}], [{9}], [{10}], [{3}], [{4}], [{5}], [{6}])
        VALUES (@ObjectName, @SchemaName, @DatabaseId, @ObjectType, @IsCheckedOut, @IsLocked, @IsEdited, @DatabaseUser);
END
