/*
 * Holds one warning message: its caption, description, priority, an optional source SQL object
 * with that object's qualified name, and an order number. A static counter shared by all instances
 * advances on every construction. The caption-only constructor and SetNextCounter take their order
 * from that counter, while the other constructors take an explicit order but still advance it.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Comments
{
	public class Warning
	{
        private readonly bool isSourceControlFile;
        private bool isSourceControlFileLocked;
	    /// <summary>
	    /// Shared by all instances and reset only by ClearCounter.
	    /// </summary>
	    static int orderCounter;
        int order;
		WarningPriority priority = WarningPriority.High;
		string caption = "";
		string description = "";
		string objectName = "";
        SqlObject srcObject;

	    public static void ClearCounter()
	    {
	        orderCounter = 0;
	    }

	    /// <summary>
	    /// The caption also becomes the description, and priority keeps its default of High.
	    /// </summary>
	    public Warning(string caption)
		{
			this.caption = caption;
			this.description = caption;
			this.order = orderCounter;
            orderCounter++;
		}

		public Warning(int order, WarningPriority priority, string caption, string description)
		{
			this.order = order;
			this.caption = caption;
			this.description = description;
			this.priority = priority;
            orderCounter++;
		}

		/// <summary>
		/// ObjectName is set only here, and only from a non-null object; assigning SrcObject later
		/// leaves ObjectName unchanged.
		/// </summary>
		public Warning(int order, WarningPriority priority, string caption, string description, SqlObject srcObject)
		{
			this.order = order;
			this.caption = caption;
			this.description = description;
            this.srcObject = srcObject;
			this.priority = priority;
			if (srcObject != null)
                objectName = srcObject.QualifiedName;
            orderCounter++;
		}

        public int Order
		{
			get { return order; }
			set { order = value; }
		}

		public WarningPriority Priority
		{
			get { return priority; }
			set { priority = value; }
		}

		/// <summary>
		/// Casts in both directions, so any integer is accepted as a priority, even one with no
		/// named member.
		/// </summary>
		public int IntPriority
		{
			get { return (int)priority; }
			set { priority = (WarningPriority)value; }
		}

		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		public SqlObject SrcObject
		{
			get { return srcObject; }
			set { srcObject = value; }
		}

        public string ObjectName
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public bool IsSourceControlFile
		{
            get { return isSourceControlFile; }
		}

        public bool IsSourceControlFileLocked
		{
            get { return isSourceControlFileLocked; }
            set
            {
                isSourceControlFileLocked = value;
            }
		}

        /// <summary>
        /// Gives this warning the next shared number, the same way the caption-only constructor
        /// does.
        /// </summary>
        public void SetNextCounter()
        {
            order = orderCounter;
            orderCounter++;
        }
    }
}
