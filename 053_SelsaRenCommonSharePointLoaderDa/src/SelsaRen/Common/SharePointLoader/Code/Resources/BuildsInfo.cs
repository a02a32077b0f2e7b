/*
 * Maps four-part build version numbers to a display name and release date, as one fixed table held
 * in a single static field. The table is built once, by the field's initializer, the first time
 * the class is used. Callers read it by looking up a `System.Version` key or by enumerating its
 * pairs. Only the `Name` and `Released` members of each `BuildInfo` are set here.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
    using SelsaRen.Common.SharePointLoader.Data;

    /// <summary>
    /// Has no instance members, so creating an instance gives no access to anything beyond the
    /// static table, which is read through the class name.
    /// </summary>
    public class BuildsInfo
    {
        /// <summary>
        /// Keys match only when all four components are equal, because `Version` equality compares
        /// major, minor, build and revision. `Version.Parse("14.0.4763")` has revision -1, so it
        /// misses the key 14.0.4763.1000. Every key has major 14, 15 or 16 and minor 0. The
        /// collection initializer calls `Add` for each pair, so a repeated key added here throws
        /// when the table is first used. Several keys share one `Name`, and `Released` does not
        /// rise with the key: 14.0.6029.1000 has a later date than 14.0.6105.5000. Some names also
        /// contain U+200B zero-width spaces, so they do not compare equal to the same text typed
        /// without them. The field is public, static and not readonly, and the dictionary can be
        /// changed, so any caller's edits are seen by every other caller.
        /// </summary>
        public static Dictionary<Version, BuildInfo> AllBuilds = new Dictionary<Version, BuildInfo>
        {
          {
            new Version(14, 0, 4763, 1000),
            new BuildInfo
            {
              Name = "RTM",
              Released = new System.DateTime(2010, 4, 1)
            }
          },
          {
            new Version(14, 0, 4762, 1000),
            new BuildInfo
            {
              Name = "RTM",
              Released = new System.DateTime(2010, 4, 1)
            }
          },
          {
            new Version(14, 0, 5114, 5003),
            new BuildInfo
            {
              Name = "June 2010 CU",
              Released = new System.DateTime(2010, 6, 29)
            }
          },
          {
            new Version(14, 0, 5123, 5000),
            new BuildInfo
            {
              Name = "August 2010 CU",
              Released = new System.DateTime(2010, 8, 1)
            }
          },
          {
            new Version(14, 0, 5128, 5000),
            new BuildInfo
            {
              Name = "October 2010 CU\u200B",
              Released = new System.DateTime(2010, 10, 26)
            }
          },
          {
            new Version(14, 0, 5130, 5002),
            new BuildInfo
            {
              Name = "December 2010 CU",
              Released = new System.DateTime(2010, 12, 31)
            }
          },
          {
            new Version(14, 0, 5136, 5002),
            new BuildInfo
            {
              Name = "February 2011 CU",
              Released = new System.DateTime(2011, 2, 1)
            }
          },
          {
            new Version(14, 0, 5138, 5000),
            new BuildInfo
            {
              Name = "\u200BApril 2011 CU",
              Released = new System.DateTime(2011, 4, 1)
            }
          },
          {
            new Version(14, 0, 6029, 1000),
            new BuildInfo
            {
              Name = "Service Pack 1",
              Released = new System.DateTime(2011, 6, 24)
            }
          },
          {
            new Version(14, 0, 6105, 5000),
            new BuildInfo
            {
              Name = "June 2011 CU Mark 1",
              Released = new System.DateTime(2011, 6, 1)
            }
          },
          {
            new Version(14, 0, 6106, 5002),
            new BuildInfo
            {
              Name = "June 2011 CU Mark 2",
              Released = new System.DateTime(2011, 6, 28)
            }
          },
          {
            new Version(14, 0, 6109, 5002),
            new BuildInfo
            {
              Name = "\u200BAugust 2011 CU",
              Released = new System.DateTime(2011, 8, 30)
            }
          },
          {
            new Version(14, 0, 6109, 5000),
            new BuildInfo
            {
              Name = "\u200BAugust 2011 CU",
              Released = new System.DateTime(2011, 8, 30)
            }
          },
          {
            new Version(14, 0, 6112, 5000),
            new BuildInfo
            {
              Name = "October 2011 CU",
              Released = new System.DateTime(2011, 10, 25)
            }
          },
          {
            new Version(14, 0, 6114, 5000),
            new BuildInfo
            {
              Name = "December 2011 CU",
              Released = new System.DateTime(2011, 12, 13)
            }
          },
          {
            new Version(14, 0, 6117, 5002),
            new BuildInfo
            {
              Name = "February 2012 CU",
              Released = new System.DateTime(2012, 2, 28)
            }
          },
          {
            new Version(14, 0, 6120, 5000),
            new BuildInfo
            {
              Name = "April 2012 CU\u200B Mark 1",
              Released = new System.DateTime(2012, 4, 1)
            }
          },
          {
            new Version(14, 0, 6120, 5006),
            new BuildInfo
            {
              Name = "April 2012 CU\u200B Mark 2",
              Released = new System.DateTime(2012, 4, 24)
            }
          },
          {
            new Version(14, 0, 6123, 5002),
            new BuildInfo
            {
              Name = "\u200BJune 2012 CU",
              Released = new System.DateTime(2012, 6, 26)
            }
          },
          {
            new Version(14, 0, 6126, 5000),
            new BuildInfo
            {
              Name = "\u200BAugust 2012 CU",
              Released = new System.DateTime(2012, 8, 28)
            }
          },
          {
            new Version(14, 0, 6126, 5002),
            new BuildInfo
            {
              Name = "\u200BAugust 2012 CU",
              Released = new System.DateTime(2012, 9, 14)
            }
          },
          {
            new Version(14, 0, 6129, 5000),
            new BuildInfo
            {
              Name = "October 2012 CU",
              Released = new System.DateTime(2012, 10, 30)
            }
          },
          {
            new Version(14, 0, 6129, 5003),
            new BuildInfo
            {
              Name = "October 2012 CU",
              Released = new System.DateTime(2012, 10, 30)
            }
          },
          {
            new Version(14, 0, 6131, 5001),
            new BuildInfo
            {
              Name = "December 2012 CU\u200B",
              Released = new System.DateTime(2012, 12, 11)
            }
          },
          {
            new Version(14, 0, 6131, 5003),
            new BuildInfo
            {
              Name = "December 2012 CU\u200B",
              Released = new System.DateTime(2012, 12, 22)
            }
          },
          {
            new Version(14, 0, 6134, 5000),
            new BuildInfo
            {
              Name = "\u200B\u200BFebruary 2013 CU",
              Released = new System.DateTime(2013, 2, 12)
            }
          },
          {
            new Version(14, 0, 6134, 5003),
            new BuildInfo
            {
              Name = "February 2013 COD",
              Released = new System.DateTime(2013, 2, 12)
            }
          },
          {
            new Version(14, 0, 6137, 5000),
            new BuildInfo
            {
              Name = "\u200BApril 2013 CU",
              Released = new System.DateTime(2013, 4, 9)
            }
          },
          {
            new Version(14, 0, 7011, 1000),
            new BuildInfo
            {
              Name = "\u200BSP2 Public Beta",
              Released = new System.DateTime(2013, 5, 1)
            }
          },
          {
            new Version(14, 0, 7015, 1000),
            new BuildInfo
            {
              Name = "Service Pack 2",
              Released = new System.DateTime(2013, 7, 21)
            }
          },
          {
            new Version(14, 0, 7102, 5000),
            new BuildInfo
            {
              Name = "\u200BJune 2013 CU Mark 1",
              Released = new System.DateTime(2013, 6, 11)
            }
          },
          {
            new Version(14, 0, 7102, 5004),
            new BuildInfo
            {
              Name = "\u200BJune 2013 CU Mark 2",
              Released = new System.DateTime(2013, 7, 10)
            }
          },
          {
            new Version(14, 0, 7106, 5000),
            new BuildInfo
            {
              Name = "August 2013 CU",
              Released = new System.DateTime(2013, 8, 13)
            }
          },
          {
            new Version(14, 0, 7106, 5002),
            new BuildInfo
            {
              Name = "August 2013 CU Mark 2",
              Released = new System.DateTime(2013, 8, 13)
            }
          },
          {
            new Version(14, 0, 7110, 5000),
            new BuildInfo
            {
              Name = "October 2013 CU",
              Released = new System.DateTime(2013, 10, 8)
            }
          },
          {
            new Version(14, 0, 7113, 5000),
            new BuildInfo
            {
              Name = "December 2013 CU",
              Released = new System.DateTime(2013, 12, 10)
            }
          },
          {
            new Version(14, 0, 7113, 5002),
            new BuildInfo
            {
              Name = "December 2013 CU",
              Released = new System.DateTime(2013, 12, 10)
            }
          },
          {
            new Version(14, 0, 7116, 5000),
            new BuildInfo
            {
              Name = "\u200BFebruary 2014 CU",
              Released = new System.DateTime(2014, 2, 11)
            }
          },
          {
            new Version(14, 0, 7121, 5000),
            new BuildInfo
            {
              Name = "\u200BApril 2014 CU",
              Released = new System.DateTime(2014, 4, 8)
            }
          },
          {
            new Version(14, 0, 7121, 5004),
            new BuildInfo
            {
              Name = "\u200BApril 2014 CU",
              Released = new System.DateTime(2014, 4, 14)
            }
          },
          {
            new Version(14, 0, 7123, 5000),
            new BuildInfo
            {
              Name = "MS14-022",
              Released = new System.DateTime(2014, 5, 13)
            }
          },
          {
            new Version(14, 0, 7125, 5002),
            new BuildInfo
            {
              Name = "\u200BJune 2014 CU",
              Released = new System.DateTime(2014, 6, 10)
            }
          },
          {
            new Version(14, 0, 7128, 5001),
            new BuildInfo
            {
              Name = "July 2014 CU",
              Released = new System.DateTime(2014, 7, 8)
            }
          },
          {
            new Version(14, 0, 7130, 5000),
            new BuildInfo
            {
              Name = "\u200BAugust 2014 CU",
              Released = new System.DateTime(2014, 8, 12)
            }
          },
          {
            new Version(14, 0, 7132, 5000),
            new BuildInfo
            {
              Name = "September 2014 CU",
              Released = new System.DateTime(2014, 9, 9)
            }
          },
          {
            new Version(14, 0, 7134, 5000),
            new BuildInfo
            {
              Name = "\u200BOctober 2014 CU",
              Released = new System.DateTime(2014, 10, 14)
            }
          },
          {
            new Version(14, 0, 7137, 5000),
            new BuildInfo
            {
              Name = "November 2014 CU",
              Released = new System.DateTime(2014, 11, 11)
            }
          },
          {
            new Version(14, 0, 7140, 5000),
            new BuildInfo
            {
              Name = "December 2014 CU",
              Released = new System.DateTime(2014, 12, 9)
            }
          },
          {
            new Version(14, 0, 7143, 5001),
            new BuildInfo
            {
              Name = "February 2015 CU",
              Released = new System.DateTime(2015, 2, 10)
            }
          },
          {
            new Version(14, 0, 7145, 5000),
            new BuildInfo
            {
              Name = "\u200BMarch 2015 CU",
              Released = new System.DateTime(2015, 3, 10)
            }
          },
          {
            new Version(14, 0, 7147, 5000),
            new BuildInfo
            {
              Name = "\u200BApril 2015 CU",
              Released = new System.DateTime(2015, 4, 14)
            }
          },
          {
            new Version(14, 0, 7149, 5000),
            new BuildInfo
            {
              Name = "May 2015 CU",
              Released = new System.DateTime(2015, 5, 12)
            }
          },
          {
            new Version(14, 0, 7151, 5000),
            new BuildInfo
            {
              Name = "\u200BJune 2015 CU",
              Released = new System.DateTime(2015, 6, 9)
            }
          },
          {
            new Version(14, 0, 7153, 5000),
            new BuildInfo
            {
              Name = "\u200BJuly 2015 CU",
              Released = new System.DateTime(2015, 7, 14)
            }
          },
          {
            new Version(14, 0, 7155, 5000),
            new BuildInfo
            {
              Name = "August 2015 CU",
              Released = new System.DateTime(2015, 8, 11)
            }
          },
          {
            new Version(14, 0, 7157, 5000),
            new BuildInfo
            {
              Name = "September 2015 CU",
              Released = new System.DateTime(2015, 9, 8)
            }
          },
          {
            new Version(14, 0, 7160, 5000),
            new BuildInfo
            {
              Name = "October 2015 CU",
              Released = new System.DateTime(2015, 10, 13)
            }
          },
          {
            new Version(14, 0, 7162, 5000),
            new BuildInfo
            {
              Name = "November 2015 CU",
              Released = new System.DateTime(2015, 11, 10)
            }
          },
          {
            new Version(14, 0, 7164, 5000),
            new BuildInfo
            {
              Name = "December 2015 CU",
              Released = new System.DateTime(2015, 12, 8)
            }
          },
          {
            new Version(14, 0, 7165, 5000),
            new BuildInfo
            {
              Name = "\u200BJanuary 2016 CU",
              Released = new System.DateTime(2016, 1, 12)
            }
          },
          {
            new Version(14, 0, 7166, 5000),
            new BuildInfo
            {
              Name = "February 2016 CU",
              Released = new System.DateTime(2016, 2, 9)
            }
          },
          {
            new Version(14, 0, 7167, 5000),
            new BuildInfo
            {
              Name = "March 2016 CU",
              Released = new System.DateTime(2016, 3, 8)
            }
          },
          {
            new Version(14, 0, 7168, 5000),
            new BuildInfo
            {
              Name = "April 2016 CU",
              Released = new System.DateTime(2016, 4, 12)
            }
          },
          {
            new Version(14, 0, 7169, 5000),
            new BuildInfo
            {
              Name = "May 2016 CU",
              Released = new System.DateTime(2016, 5, 10)
            }
          },
          {
            new Version(14, 0, 7170, 5000),
            new BuildInfo
            {
              Name = "June 2016 CU",
              Released = new System.DateTime(2016, 6, 14)
            }
          },
          {
            new Version(14, 0, 7171, 5002),
            new BuildInfo
            {
              Name = "July 2016 CU",
              Released = new System.DateTime(2016, 7, 12)
            }
          },
          {
            new Version(14, 0, 7173, 5000),
            new BuildInfo
            {
              Name = "September 2016 CU",
              Released = new System.DateTime(2016, 9, 13)
            }
          },
          {
            new Version(14, 0, 7174, 5001),
            new BuildInfo
            {
              Name = "October 2016 CU",
              Released = new System.DateTime(2016, 10, 11)
            }
          },
          {
            new Version(14, 0, 7176, 5000),
            new BuildInfo
            {
              Name = "November 2016 CU",
              Released = new System.DateTime(2016, 11, 8)
            }
          },
          {
            new Version(14, 0, 7177, 5000),
            new BuildInfo
            {
              Name = "December 2016 CU",
              Released = new System.DateTime(2016, 12, 13)
            }
          },
          {
            new Version(15, 0, 4128, 1014),
            new BuildInfo
            {
              Name = "Beta",
              Released = new System.DateTime(2012, 7, 18)
            }
          },
          {
            new Version(15, 0, 4420, 1017),
            new BuildInfo
            {
              Name = "RTM",
              Released = new System.DateTime(2012, 10, 24)
            }
          },
          {
            new Version(15, 0, 4433, 1506),
            new BuildInfo
            {
              Name = "December 2012 Hotfix",
              Released = new System.DateTime(2012, 12, 11)
            }
          },
          {
            new Version(15, 0, 4481, 1005),
            new BuildInfo
            {
              Name = "March 2013 Public Update",
              Released = new System.DateTime(2013, 3, 12)
            }
          },
          {
            new Version(15, 0, 4505, 1002),
            new BuildInfo
            {
              Name = "April 2013 CU",
              Released = new System.DateTime(2013, 4, 9)
            }
          },
          {
            new Version(15, 0, 4505, 1005),
            new BuildInfo
            {
              Name = "April 2013 CU",
              Released = new System.DateTime(2013, 4, 26)
            }
          },
          {
            new Version(15, 0, 4517, 1003),
            new BuildInfo
            {
              Name = "\u200BJune 2013 CU",
              Released = new System.DateTime(2013, 6, 26)
            }
          },
          {
            new Version(15, 0, 4517, 1005),
            new BuildInfo
            {
              Name = "\u200BJune 2013 CU",
              Released = new System.DateTime(2013, 6, 26)
            }
          },
          {
            new Version(15, 0, 4535, 1000),
            new BuildInfo
            {
              Name = "August 2013 CU",
              Released = new System.DateTime(2013, 8, 13)
            }
          },
          {
            new Version(15, 0, 4551, 1001),
            new BuildInfo
            {
              Name = "October 2013 CU",
              Released = new System.DateTime(2013, 10, 8)
            }
          },
          {
            new Version(15, 0, 4551, 1005),
            new BuildInfo
            {
              Name = "October 2013 CU",
              Released = new System.DateTime(2013, 10, 26)
            }
          },
          {
            new Version(15, 0, 4551, 1508),
            new BuildInfo
            {
              Name = "December 2013 CU",
              Released = new System.DateTime(2013, 12, 10)
            }
          },
          {
            new Version(15, 0, 4551, 1511),
            new BuildInfo
            {
              Name = "December 2013 CU",
              Released = new System.DateTime(2013, 12, 10)
            }
          },
          {
            new Version(15, 0, 4569, 1000),
            new BuildInfo
            {
              Name = "Service Pack 1 (replaced)",
              Released = new System.DateTime(2014, 2, 25)
            }
          },
          {
            new Version(15, 0, 4569, 1506),
            new BuildInfo
            {
              Name = "Service Pack 1 (replaced)",
              Released = new System.DateTime(2014, 2, 25)
            }
          },
          {
            new Version(15, 0, 4571, 1502),
            new BuildInfo
            {
              Name = "Service Pack 1 (re-released)",
              Released = new System.DateTime(2014, 4, 22)
            }
          },
          {
            new Version(15, 0, 4605, 1000),
            new BuildInfo
            {
              Name = "April 2014 CU",
              Released = new System.DateTime(2014, 5, 7)
            }
          },
          {
            new Version(15, 0, 4615, 1001),
            new BuildInfo
            {
              Name = "MS14-022",
              Released = new System.DateTime(2014, 5, 13)
            }
          },
          {
            new Version(15, 0, 4617, 1000),
            new BuildInfo
            {
              Name = "June 2014 CU",
              Released = new System.DateTime(2014, 6, 10)
            }
          },
          {
            new Version(15, 0, 4631, 1001),
            new BuildInfo
            {
              Name = "July 2014 CU",
              Released = new System.DateTime(2014, 7, 8)
            }
          },
          {
            new Version(15, 0, 4641, 1001),
            new BuildInfo
            {
              Name = "\u200BAugust 2014 CU",
              Released = new System.DateTime(2014, 8, 12)
            }
          },
          {
            new Version(15, 0, 4649, 1001),
            new BuildInfo
            {
              Name = "September 2014 CU",
              Released = new System.DateTime(2014, 9, 9)
            }
          },
          {
            new Version(15, 0, 4659, 1001),
            new BuildInfo
            {
              Name = "October 2014 CU",
              Released = new System.DateTime(2014, 10, 14)
            }
          },
          {
            new Version(15, 0, 4667, 1000),
            new BuildInfo
            {
              Name = "November 2014 CU",
              Released = new System.DateTime(2014, 11, 12)
            }
          },
          {
            new Version(15, 0, 4675, 1000),
            new BuildInfo
            {
              Name = "December 2014 CU",
              Released = new System.DateTime(2014, 12, 9)
            }
          },
          {
            new Version(15, 0, 4693, 1001),
            new BuildInfo
            {
              Name = "February 2015 CU",
              Released = new System.DateTime(2015, 2, 10)
            }
          },
          {
            new Version(15, 0, 4701, 1001),
            new BuildInfo
            {
              Name = "March 2015 CU",
              Released = new System.DateTime(2015, 3, 10)
            }
          },
          {
            new Version(15, 0, 4711, 1000),
            new BuildInfo
            {
              Name = "April 2015 CU",
              Released = new System.DateTime(2015, 4, 14)
            }
          },
          {
            new Version(15, 0, 4719, 1002),
            new BuildInfo
            {
              Name = "May 2015 CU",
              Released = new System.DateTime(2015, 5, 12)
            }
          },
          {
            new Version(15, 0, 4727, 1001),
            new BuildInfo
            {
              Name = "\u200BJune 2015 CU",
              Released = new System.DateTime(2015, 6, 9)
            }
          },
          {
            new Version(15, 0, 4737, 1001),
            new BuildInfo
            {
              Name = "\u200BJuly 2015 CU",
              Released = new System.DateTime(2015, 7, 14)
            }
          },
          {
            new Version(15, 0, 4745, 1001),
            new BuildInfo
            {
              Name = "August 2015 CU",
              Released = new System.DateTime(2015, 8, 11)
            }
          },
          {
            new Version(15, 0, 4753, 1000),
            new BuildInfo
            {
              Name = "\u200BSeptember 2015 CU",
              Released = new System.DateTime(2015, 9, 8)
            }
          },
          {
            new Version(15, 0, 4763, 1000),
            new BuildInfo
            {
              Name = "October 2015 CU",
              Released = new System.DateTime(2015, 10, 13)
            }
          },
          {
            new Version(15, 0, 4771, 1000),
            new BuildInfo
            {
              Name = "November 2015 CU",
              Released = new System.DateTime(2015, 11, 10)
            }
          },
          {
            new Version(15, 0, 4779, 1000),
            new BuildInfo
            {
              Name = "\u200B\u200BDecember 2015 CU",
              Released = new System.DateTime(2015, 12, 8)
            }
          },
          {
            new Version(15, 0, 4787, 1000),
            new BuildInfo
            {
              Name = "\u200BJanuary 2016 CU",
              Released = new System.DateTime(2016, 1, 12)
            }
          },
          {
            new Version(15, 0, 4797, 1000),
            new BuildInfo
            {
              Name = "\u200BFebruary 2016 CU",
              Released = new System.DateTime(2016, 2, 9)
            }
          },
          {
            new Version(15, 0, 4805, 1000),
            new BuildInfo
            {
              Name = "March 2016 CU",
              Released = new System.DateTime(2016, 3, 8)
            }
          },
          {
            new Version(15, 0, 4815, 1000),
            new BuildInfo
            {
              Name = "April 2016 CU",
              Released = new System.DateTime(2016, 4, 12)
            }
          },
          {
            new Version(15, 0, 4823, 1003),
            new BuildInfo
            {
              Name = "May 2016 CU",
              Released = new System.DateTime(2016, 5, 10)
            }
          },
          {
            new Version(15, 0, 4833, 1003),
            new BuildInfo
            {
              Name = "June 2016 CU",
              Released = new System.DateTime(2016, 6, 14)
            }
          },
          {
            new Version(15, 0, 4841, 1000),
            new BuildInfo
            {
              Name = "\u200BJuly 2016 CU",
              Released = new System.DateTime(2016, 7, 12)
            }
          },
          {
            new Version(15, 0, 4849, 1000),
            new BuildInfo
            {
              Name = "\u200BAugust 2016 CU",
              Released = new System.DateTime(2016, 8, 9)
            }
          },
          {
            new Version(15, 0, 4859, 1000),
            new BuildInfo
            {
              Name = "September 2016 CU",
              Released = new System.DateTime(2016, 9, 13)
            }
          },
          {
            new Version(15, 0, 4867, 1002),
            new BuildInfo
            {
              Name = "October 2016 CU",
              Released = new System.DateTime(2016, 10, 11)
            }
          },
          {
            new Version(15, 0, 4875, 1000),
            new BuildInfo
            {
              Name = "November 2016 CU",
              Released = new System.DateTime(2016, 11, 8)
            }
          },
          {
            new Version(15, 0, 4885, 1000),
            new BuildInfo
            {
              Name = "December 2016 CU",
              Released = new System.DateTime(2016, 12, 13)
            }
          },
          {
            new Version(15, 0, 4893, 1001),
            new BuildInfo
            {
              Name = "January 2017 CU",
              Released = new System.DateTime(2017, 1, 13)
            }
          },
          {
            new Version(16, 0, 4107, 1002),
            new BuildInfo
            {
              Name = "IT Preview",
              Released = new System.DateTime(2015, 8, 24)
            }
          },
          {
            new Version(16, 0, 4306, 1002),
            new BuildInfo
            {
              Name = "Beta 2",
              Released = new System.DateTime(2015, 11, 18)
            }
          },
          {
            new Version(16, 0, 4327, 1000),
            new BuildInfo
            {
              Name = "Release Candidate",
              Released = new System.DateTime(2016, 1, 20)
            }
          },
          {
            new Version(16, 0, 4336, 1000),
            new BuildInfo
            {
              Name = "Release Candidate",
              Released = new System.DateTime(2016, 1, 20)
            }
          },
          {
            new Version(16, 0, 4351, 1000),
            new BuildInfo
            {
              Name = "RTM",
              Released = new System.DateTime(2016, 3, 14)
            }
          },
          {
            new Version(16, 0, 4366, 1000),
            new BuildInfo
            {
              Name = "April 2016 CU",
              Released = new System.DateTime(2016, 4, 12)
            }
          },
          {
            new Version(16, 0, 4378, 1000),
            new BuildInfo
            {
              Name = "May 2016 CU",
              Released = new System.DateTime(2016, 5, 10)
            }
          },
          {
            new Version(16, 0, 4393, 1000),
            new BuildInfo
            {
              Name = "June 2016 CU",
              Released = new System.DateTime(2016, 6, 14)
            }
          },
          {
            new Version(16, 0, 4405, 1000),
            new BuildInfo
            {
              Name = "July 2016 CU",
              Released = new System.DateTime(2016, 7, 12)
            }
          },
          {
            new Version(16, 0, 4417, 1000),
            new BuildInfo
            {
              Name = "August 2016 CU",
              Released = new System.DateTime(2016, 8, 9)
            }
          },
          {
            new Version(16, 0, 4432, 1000),
            new BuildInfo
            {
              Name = "September 2016 CU",
              Released = new System.DateTime(2016, 9, 13)
            }
          },
          {
            new Version(16, 0, 4444, 1004),
            new BuildInfo
            {
              Name = "October 2016 CU",
              Released = new System.DateTime(2016, 10, 11)
            }
          },
          {
            new Version(16, 0, 4444, 1000),
            new BuildInfo
            {
              Name = "October 2016 CU",
              Released = new System.DateTime(2016, 10, 11)
            }
          },
          {
            new Version(16, 0, 4456, 1000),
            new BuildInfo
            {
              Name = "Feature Pack 1 (November 2016 CU)",
              Released = new System.DateTime(2016, 11, 8)
            }
          },
          {
            new Version(16, 0, 4456, 1002),
            new BuildInfo
            {
              Name = "Feature Pack 1 (November 2016 CU)",
              Released = new System.DateTime(2016, 11, 8)
            }
          },
          {
            new Version(16, 0, 4456, 1004),
            new BuildInfo
            {
              Name = "Feature Pack 1 (November 2016 CU)",
              Released = new System.DateTime(2016, 11, 8)
            }
          },
          {
            new Version(16, 0, 4471, 1000),
            new BuildInfo
            {
              Name = "December 2016 CU",
              Released = new System.DateTime(2016, 12, 13)
            }
          },
          {
            new Version(16, 0, 4483, 1001),
            new BuildInfo
            {
              Name = "January 2017 CU",
              Released = new System.DateTime(2017, 1, 10)
            }
          }
        };
    }
}
