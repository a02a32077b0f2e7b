using System;
using System.IO;
using System.Text;
using SelsaRen.Common.ServerLoader;
using Xunit;

namespace ServerLoader.Tests
{
    public class RulesTests
    {
        [Fact]
        public void SnapshotValuesKeepTheirTypeThroughTheEncoding()
        {
            var date = new DateTime(2020, 12, 31, 23, 59, 58, 123);
            Assert.Equal(date, XmlSerializationHelper.GetDecodedValue(typeof(DateTime), XmlSerializationHelper.GetEncodedValue(date)));
            Assert.Equal(12.5m, XmlSerializationHelper.GetDecodedValue(typeof(decimal), XmlSerializationHelper.GetEncodedValue(12.5m)));
            Assert.Equal(true, XmlSerializationHelper.GetDecodedValue(typeof(bool), XmlSerializationHelper.GetEncodedValue(true)));
            var id = Guid.NewGuid();
            Assert.Equal(id, XmlSerializationHelper.GetDecodedValue(typeof(Guid), XmlSerializationHelper.GetEncodedValue(id)));
            Assert.Equal(new byte[] { 0, 1, 254 }, XmlSerializationHelper.GetDecodedValue(typeof(byte[]), XmlSerializationHelper.GetEncodedValue(new byte[] { 0, 1, 254 })));
            Assert.Equal(AgentSubSystem.PowerShell, XmlSerializationHelper.GetDecodedValue(typeof(AgentSubSystem), XmlSerializationHelper.GetEncodedValue(AgentSubSystem.PowerShell)));
            Assert.Equal("a\r\nb ü", XmlSerializationHelper.GetDecodedValue(typeof(string), XmlSerializationHelper.GetEncodedValue("a\r\nb ü")));
        }

        [Fact]
        public void FailuresReachTheLoaderUnlessSmoMerelyLacksTheProperty()
        {
            var file = Path.Combine(Path.GetTempPath(), "slt_" + Guid.NewGuid().ToString("N") + ".snap");
            File.WriteAllLines(file, new[] { "<?xml version=\"1.0\" encoding=\"utf-8\"?>", "<SnapRoot>", "  <Loader UniqId=\"1\" ParentId=\"-1\" />", "</SnapRoot>" });
            try
            {
                var loader = new Loader(file, SnapOptions.OptionsTemplateLazyLoad);
                Exception reported = null;
                loader.OnException += (sender, e) => reported = e.Exception;

                ExceptionHandler.Handle(new Microsoft.SqlServer.Management.Smo.PropertyNotSetException("Collation"), loader);
                Assert.Null(reported);

                var failure = new InvalidOperationException("connection lost");
                ExceptionHandler.Handle(failure, loader);
                Assert.Same(failure, reported);

                ExceptionHandler.SupressExceptions = false;
                try
                {
                    Assert.Throws<InvalidOperationException>(() => ExceptionHandler.Handle(new InvalidOperationException("again"), loader));
                }
                finally
                {
                    ExceptionHandler.SupressExceptions = true;
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
