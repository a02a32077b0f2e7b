using SelsaRen.Common.Db;
using Xunit;

namespace Common.Tests
{
    public class CurrentSessionTests
    {
        [Fact]
        public void SqlLoginSessionBuildsItsConnectionString()
        {
            CurrentSession session = new CurrentSession { ServerName = "db1", DatabaseName = "Sales", TrustedConnection = false, Login = "sa", Password = "pw" };

            string text = session.BuildConnectionString(true);

            Assert.Contains("Data Source=db1", text);
            Assert.Contains("Initial Catalog=Sales", text);
            Assert.Contains("Password=REMOVED", text);
        }
    }
}
