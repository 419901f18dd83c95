/*
 * Imports a manifest with the ManifestDaoTests helper and adds events for its parcels. It then
 * checks which events GetDeliveryDebriefEvent lists, records two delivery note line debriefs with
 * DebriefDeliveryManifest and reads them back.
 */
using System.Data;
using System.Linq;
using LANRITOR.DataLayer.DataObjects;
using Xunit;

namespace Lanritor.Tests
{
    [Collection("Database")]
    public class FWLDebriefDaoTests
    {
        [Fact]
        public void DeliveryDebriefsAreReadAndRecorded()
        {
            FWLDebriefDao dao = new FWLDebriefDao();
            ManifestDaoTests.Import(9951);
            DatabaseFixture.Insert("Event", "Event_Id", "E9951", "Event_Status_Id", 1, "Task_Id", "T9951_1", "Parcel_Id", "P9951A");
            DatabaseFixture.Insert("Event", "Event_Id", "E9952", "Event_Status_Id", 1, "Task_Id", "T9951_1", "Parcel_Id", "P9951B");
            DatabaseFixture.Insert("Event", "Event_Id", "E9953", "Event_Status_Id", 1, "Task_Id", "T9951_0", "Parcel_Id", "P9951A");

            // Only events whose id starts with E995 are kept, so rows that other tests leave in
            // the same tables don't affect the comparison.
            DataRow[] events = dao.GetDeliveryDebriefEvent().Tables[0].Rows.Cast<DataRow>().Where(r => r["Event_Id"].ToString().StartsWith("E995")).ToArray();
            // E9953 belongs to T9951_0, the waybill's collection task, and is expected to be left
            // out. The two kept rows take manifest C9951 and note number REF9951B from task
            // T9951_1.
            Assert.Equal(new[] { "E9951|C9951|REF9951B|P9951A", "E9952|C9951|REF9951B|P9951B" }, events.Select(r => string.Join("|", r["Event_Id"], r["Delivery_Manifest_Number"], r["Delivery_Note_Number"], r["Parcel_Id"])));

            Assert.True(dao.DebriefDeliveryManifest("u1", "MC", "D9951", "REF9951B", "", true, "1", "damaged", true, false, 1.5m, 2m));
            Assert.True(dao.DebriefDeliveryManifest("u1", "MC", "D9951", "REF9951B", "", true, "2", "", true, true, 0m, 1m));
            // The tenth argument shows up as Is_DNL_Endorsed: false in the first call and true in
            // the second. The quantities come back with two decimals.
            Assert.Equal(new[] { "u1|D9951|REF9951B|1|1|damaged|0|1.50|2.00", "u1|D9951|REF9951B|1|2||1|0.00|1.00" }, DatabaseFixture.Rows("SELECT Logged_In_User, Delivery_Manifest_Number, Delivery_Note_Number, Is_DN_Debriefed, Delivery_Note_Line_Number, Delivery_Note_Line_Reason, Is_DNL_Endorsed, Failed_Quantity, Delivered_Quantity FROM Delivery_Debrief WHERE Delivery_Manifest_Number = 'D9951' ORDER BY Delivery_Note_Line_Number"));
            // An empty manifest number is expected to make the call return false.
            Assert.False(dao.DebriefDeliveryManifest("u1", "MC", "", "REF9951B", "", true, "1", "", true, false, 0m, 0m));
        }
    }
}
