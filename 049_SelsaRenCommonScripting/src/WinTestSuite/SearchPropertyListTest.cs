/*
 * Checks that the accessor's XmlLoadKompiliranePoznate reads entries from a stream. The two Files
 * fixtures are written as separate lines of UTF-8 text into a memory stream, which is then rewound
 * and loaded, and _KompiliraneOsobine must then hold exactly two items.
 */
using System;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using SelsaRen.Common.Scripting;


namespace SelsaRen.Common.Scripting.WinTestSuite
{
    /// <summary>
    /// Summary description for SearchPropertyListTest
    /// </summary>
    [TestClass]
    public class SearchPropertyListTest
    {
        public SearchPropertyListTest()
        {
        }

        /// <summary>
        ///A test for FromXml
        ///</summary>
        [TestMethod()]
        [DeploymentItem("SelsaRenScripting.dll")]
        public void XmlLoadKompiliraneOsobineTest()
        {
            SearchPropertyList_Accessor target = new SearchPropertyList_Accessor();
            Stream data = new MemoryStream();
            StreamWriter w = new StreamWriter(data, Encoding.UTF8);
            w.WriteLine(Files.ComponentOneOdt);
            w.WriteLine(Files.MsWordDoc);         
            // Without this flush, the writer's buffer may keep the text out of the memory stream.
            w.Flush();
            // Writing leaves the position at the end, so rewinding lets the load read from the
            // start.
            data.Position = 0;
            target.XmlLoadKompiliranePoznate(data);
            Assert.AreEqual(2, target._KompiliraneOsobine.Count);
        }
    }
}
