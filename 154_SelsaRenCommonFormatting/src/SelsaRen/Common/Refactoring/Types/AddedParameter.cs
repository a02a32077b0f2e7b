namespace SelsaRen.Common.Refactoring.Types
{
    /// <summary>
    /// Parameter that should be added
    /// </summary>
    public class AddedParameter : Parameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddedParameter"/> class
        /// </summary>
        /// <param name="name">Parameter name</param>
        public AddedParameter(string name)
            : base(name)
        {
        }

        /// <summary>
        /// Rename parameter
        /// </summary>
        /// <param name="newName">New name</param>
        public override void Rename(string newName)
        {
            // Uses InternalChangeName so the Name flag is never set. An added parameter has no
            // original name, and IsRenamed stays false.
            this.InternalChangeName(newName);
        }
    }
}
