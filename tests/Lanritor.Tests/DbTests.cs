/*
 * Checks the static Db helper and ManifestDao.testConnection against the database started for the
 * "Database" collection: configuration lookup, running a stored procedure, identity returns from
 * inserts, building SQL literals and appending to the daily error log.
 */
using System;
using System.Configuration;
using System.IO;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    [Collection("Database")]
    public class DbTests
    {
        [Fact]
        public void TestConnection_ReturnsTheConfiguredConnectionString()
        {
            // testConnection gives back the connection string stored under the
            // "System.Data.SqlClient" name unchanged, so both sides read the same configuration
            // entry.
            Assert.Equal(ConfigurationManager.ConnectionStrings["System.Data.SqlClient"].ConnectionString, new ManifestDao().testConnection());
        }

        [Fact]
        public void GetDataRow_RunsAProcedureAndReturnsItsFirstRowOrNull()
        {
            DatabaseFixture.Insert("LANRITOR_User", "LANRITOR_User_Id", 1, "Application_User_Id", "first user");
            // The row inserted just before is read back by column name from the first row the
            // procedure returns; a procedure that yields no rows gives null instead of throwing.
            Assert.Equal("first user", Db.GetDataRow("GetLanritorUsers")["Application_User_Id"]);
            Assert.Null(Db.GetDataRow("getManifestbyID"));
        }

        [Fact]
        public void InsertWithGetId_ReturnsEachNewIdentity()
        {
            // With getId true the new identity value comes back, and two inserts in a row differ
            // by exactly one; with false the method returns -1 whatever was inserted.
            int first = Db.Insert("INSERT INTO ServiceNotification (ServiceName) VALUES ('identity')", true);
            int second = Db.Insert("INSERT INTO ServiceNotification (ServiceName) VALUES ('identity')", true);
            Assert.True(first > 0);
            Assert.Equal(first + 1, second);
            Assert.Equal(-1, Db.Insert("INSERT INTO ServiceNotification (ServiceName) VALUES ('identity')", false));
        }

        [Fact]
        public void Escape_QuotesTrimsAndGivesNullForEmpty()
        {
            // Null and empty both become the bare keyword NULL; other text is trimmed, has each
            // quote doubled and is wrapped in quotes.
            Assert.Equal("NULL", Db.Escape(null));
            Assert.Equal("NULL", Db.Escape(""));
            Assert.Equal("'O''Brien'", Db.Escape("  O'Brien "));
            Assert.Equal("NULL", Db.Escape(null, 5));
            // The length limit applies after trimming and before quotes are doubled: " O'Brien"
            // trims to "O'Brien", keeps "O'Bri", then becomes 'O''Bri'. A value exactly at the
            // limit, such as "abc" with 3, is kept whole.
            Assert.Equal("'O''Bri'", Db.Escape(" O'Brien", 5));
            Assert.Equal("'abc'", Db.Escape("abc", 3));
        }

        [Fact]
        public void OldLogError_AppendsToTheDailyFile()
        {
            // The log name carries today's local date as yyyyMMdd; the finally block deletes the
            // file, so a later run does not read entries from this one.
            string path = @"C:\test\Log" + DateTime.Now.ToString("yyyyMMdd") + ".txt";
            try
            {
                Db.OldLogError("first entry");
                Db.OldLogError("second entry");
                string text = File.ReadAllText(path);
                // Both entries must be in the file, so OldLogError appends rather than overwrites;
                // each message follows "  :" and each entry carries the "Function : Database
                // exception" heading.
                Assert.Contains("  :first entry", text);
                Assert.Contains("  :second entry", text);
                Assert.Contains("Function : Database exception", text);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
