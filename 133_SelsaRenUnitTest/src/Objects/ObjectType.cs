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
        TestClass = Class
    }
}
