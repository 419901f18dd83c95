/*
 * Exercises three logging paths: Db.LogError writing a LogEvents row, LookupDao writing web
 * service call and service run records, and Db.GetDataSet logging a failing query and returning
 * null instead of throwing. Each test reads its rows back through DatabaseFixture.Query, using a
 * value that only it writes.
 */
using System;
using System.Data;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    [Collection("Database")]
    public class LoggingTests
    {
        [Fact]
        public void LogError_StoresTheEventWithItsFields()
        {
            // The 5000-character last argument checks that a long stack trace is stored whole
            // rather than cut short.
            Db.LogError("Test-Log", "WB1", "P1", "it failed", "REF9", "logged in a test", "Data", "InsertThing", new string('s', 5000));
            DataTable rows = DatabaseFixture.Query("SELECT * FROM LogEvents WHERE LogEvent = @e", "@e", "Test-Log");
            Assert.Single(rows.Rows);
            DataRow row = rows.Rows[0];
            Assert.Equal("WB1", row["Waybill"]);
            Assert.Equal("P1", row["Parcel"]);
            Assert.Equal("it failed", row["LogDescription"]);
            Assert.Equal("REF9", row["ReferenceNumber"]);
            Assert.Equal("InsertThing", row["LogEventName"]);
            Assert.Equal(5000, row["StackTrace"].ToString().Length);
            // EventDateTime is not passed in, so it must be set when the row is inserted; the
            // check allows up to a minute of difference.
            Assert.True(DateTime.Now - Convert.ToDateTime(row["EventDateTime"]) < TimeSpan.FromMinutes(1));
        }

        [Fact]
        public void WebServiceCallsAndServiceRunsAreLogged()
        {
            LookupDao lookup = new LookupDao();
            Assert.True(lookup.InsertWSCallLog("GetManifest", "id", "42", "<ok/>", "", new DateTime(2026, 3, 4, 5, 6, 7)));
            lookup.InsertServiceNotification("Importer", "imports manifests", "Run", "all", "2026-03-04 05:00", "2026-03-04 05:10", 3);

            DataTable call = DatabaseFixture.Query("SELECT * FROM WSCallLog WHERE WSMethodName = @m", "@m", "GetManifest");
            // The third argument is what lands in ParmeterValues, and the call time is stored
            // exactly as passed.
            Assert.Equal("42", call.Rows[0]["ParmeterValues"]);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), Convert.ToDateTime(call.Rows[0]["CalDateTime"]));
            DataTable run = DatabaseFixture.Query("SELECT * FROM ServiceNotification WHERE ServiceName = @n", "@n", "Importer");
            Assert.Equal("2026-03-04 05:10", run.Rows[0]["EndDateTime"]);
            // ManifestCount comes back as a 64-bit integer, so the expected value must be 3L for
            // Assert.Equal to match.
            Assert.Equal(3L, run.Rows[0]["ManifestCount"]);
        }

        [Fact]
        public void FailingSql_ReturnsTheFallbackAndLogsTheError()
        {
            Assert.Null(Db.GetDataSet("select * from NoSuchTable"));
            // The failing SQL text itself becomes the log's ReferenceNumber, and the database
            // error message goes into LogDescription.
            DataTable logged = DatabaseFixture.Query("SELECT LogDescription FROM LogEvents WHERE ReferenceNumber = @r", "@r", "select * from NoSuchTable");
            Assert.Contains("no such table", logged.Rows[0]["LogDescription"].ToString());
        }
    }
}
