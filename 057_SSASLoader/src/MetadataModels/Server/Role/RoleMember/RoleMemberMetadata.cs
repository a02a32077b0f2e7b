/*
 * A role member recorded by its Name and Sid strings.
 */
namespace SSASLoader.MetadataModels.Server.Role.RoleMember
{
    public class RoleMemberMetadata
    {
        public string Name { get; set; }
        public string Sid { get; set; }
    }
}
