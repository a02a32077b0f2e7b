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
        Test
    }
}
