/*
 * Describes a software prerequisite by name, comment and a list of download links, with two
 * ready-made descriptions, one for data access components and one for the script runtime. Each
 * nested Link carries a display name, a download path and an optional comment.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes.Shared
{

	/// <summary>
	/// Links is get-only and created with the object, so it is never null and entries are added to
	/// it rather than assigned.
	/// </summary>
	public class PrerequisiteInfo
	{
        public PrerequisiteInfo()
        {
            Name = string.Empty;
        }


        /// <summary>
        /// The given links are appended to the empty list; a null sequence makes AddRange throw.
        /// </summary>
        public PrerequisiteInfo(string name,IEnumerable<Link>links)
        {
            Name = name;
            Links.AddRange(links);
        }


        public static PrerequisiteInfo ADO
        {
            get
            {
                // A new instance is built on each get, so changing the returned object never
                // affects later callers; the Links initializer adds to the existing list.
                return new PrerequisiteInfo
                {
                    Name = "Microsoft Data Access Components",
                    Comment = "MDAC (ADO) 2.8 or greater is a required prerequisite of this software.",
                    Links =
                {
                    new Link("Microsoft Data Access Components (MDAC) 2.8",
                        "http://www.microsoft.com/downloads/details.aspx?FamilyID=6c050fe3-c795-4b7d-b037-185d0506396c&DisplayLang=en")
                }
                };
            }
        }

        public static PrerequisiteInfo MsScript
        {
            get
            {
                // Like ADO, this returns a fresh object each time it is read.
                return new PrerequisiteInfo
                {
                    Name = "Microsoft Script Runtime",
                    Comment = "Microsoft Windows Script is a required prerequisite of this software.",
                    Links =
                {
                    new Link("Windows Script Control",
                        "http://www.microsoft.com/downloads/details.aspx?FamilyId=D7E31492-2595-49E6-8C02-1426FEC693AC&displaylang=en")
                }
                };
            }
        }
        /// <summary>
        /// Gets or sets name of prequisite
        /// </summary>
        public string Name { get; set; }

		/// <summary>
		/// Gets or sets comment about prerequisite
		/// </summary>
        public string Comment { get; set; } = string.Empty;

		/// <summary>
		/// Gets links of prerequisite
		/// </summary>
		public List<Link> Links { get; } = new List<Link>();

		public class Link
		{
            /// <summary>
            /// All three texts start as empty strings rather than null.
            /// </summary>
            public Link()
                : this(string.Empty, string.Empty)
            {
            }
            /// <summary>
            /// Chains to the three-argument constructor with an empty comment; the two assignments
            /// after it set the same values again.
            /// </summary>
            public Link(string text, string url)
                : this(text, url, string.Empty)
            {
                DispayName = text;
                DownloadPath = url;
            }

            public Link(string text, string url, string comment)
            {
                DispayName = text;
                DownloadPath = url;
                Comment = comment;
            }

            public string Comment { get; set; }
            public string DispayName { get; set; }
            public string DownloadPath { get; set; }
		}
	}
}
