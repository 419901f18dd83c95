using System.Data.Common;
using System.Data.SqlClient;
using Xunit;

namespace Lanritor.Tests
{
    /// <summary>
    /// Does what a caller of the library must do before the first DAO call: registers the SqlClient
    /// provider, as machine.config did on .NET Framework.
    /// </summary>
    public class DatabaseFixture
    {
        public DatabaseFixture()
        {
            DbProviderFactories.RegisterFactory("System.Data.SqlClient", SqlClientFactory.Instance);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
