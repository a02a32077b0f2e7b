namespace SelsaRen.UnitTest.Objects
{
    /// <summary>
    /// Level of a tree node, from server down to test.
    /// </summary>
    public enum ObjectType
    {
        Unknown,
        Server,
        Database,
        Class,
        Test,

        /// <summary>
        /// The name the unit test screens (134, 157) use for a test class
        /// </summary>
        TestClass = Class,

        /// <summary>
        /// The later names 157 uses: a test class is a schema in Object Explorer, a test a stored procedure
        /// </summary>
        TestsClass = Class,
        Schema = Class,
        StoredProcedure = Test,
        SqlDatabase = Database,
        None = Unknown,
        ServerNode = Server,
        DatabaseNode = Database,
        ClassNode = Class,
        TestNode = Test
    }
}
