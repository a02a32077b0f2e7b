namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// One object-level permission; the static properties give each one, and Value is its index in a
    /// ObjectPermissionSet.
    /// </summary>
    public sealed class ObjectPermission
    {
        private ObjectPermission(ObjectPermissionSetValue value)
        {
            Value = value;
        }

        internal ObjectPermissionSetValue Value { get; }

        public static ObjectPermission Alter => new ObjectPermission(ObjectPermissionSetValue.Alter);
        public static ObjectPermission Control => new ObjectPermission(ObjectPermissionSetValue.Control);
        public static ObjectPermission Connect => new ObjectPermission(ObjectPermissionSetValue.Connect);
        public static ObjectPermission Delete => new ObjectPermission(ObjectPermissionSetValue.Delete);
        public static ObjectPermission Execute => new ObjectPermission(ObjectPermissionSetValue.Execute);
        public static ObjectPermission Impersonate => new ObjectPermission(ObjectPermissionSetValue.Impersonate);
        public static ObjectPermission Insert => new ObjectPermission(ObjectPermissionSetValue.Insert);
        public static ObjectPermission Receive => new ObjectPermission(ObjectPermissionSetValue.Receive);
        public static ObjectPermission References => new ObjectPermission(ObjectPermissionSetValue.References);
        public static ObjectPermission Select => new ObjectPermission(ObjectPermissionSetValue.Select);
        public static ObjectPermission Send => new ObjectPermission(ObjectPermissionSetValue.Send);
        public static ObjectPermission TakeOwnership => new ObjectPermission(ObjectPermissionSetValue.TakeOwnership);
        public static ObjectPermission Update => new ObjectPermission(ObjectPermissionSetValue.Update);
        public static ObjectPermission ViewDefinition => new ObjectPermission(ObjectPermissionSetValue.ViewDefinition);

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
