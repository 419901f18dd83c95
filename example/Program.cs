/*
 * Registers the SQL Server client provider, writes one manifest, one task, one waybill and two
 * parcels through ManifestDao, then prints the waybill and its parcels. Every id shares a suffix
 * taken from the current time of day.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using LANRITOR.BusinessLayer.BusinessObjects;
using LANRITOR.DataLayer.DataObjects;

namespace Example
{
    /// <summary>
    /// Imports a small manifest through ManifestDao and reads it back, against the server named in
    /// App.config (the SQL Server stand-in when run as the README says).
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // Maps the name "System.Data.SqlClient" to SqlClientFactory so that a provider lookup
            // by that name succeeds. It runs before the first DAO call.
            DbProviderFactories.RegisterFactory("System.Data.SqlClient", SqlClientFactory.Instance);
            ManifestDao dao = new ManifestDao();
            // At 14:03:07 this gives "140307", so the ids become C140307, T140307_0, W140307 and
            // WB140307. Two runs within the same second build the same ids.
            string run = DateTime.Now.ToString("HHmmss");
            string taskId = "T" + run + "_0", waybillId = "W" + run, barcode = "WB" + run;

            // Rows are inserted parent first because each later row names the id made before it:
            // the task's ManifestId, the waybill's CollectionId (the task id) and each parcel's
            // WaybillId.
            dao.InsertManifest(new Manifest { ManifestId = "C" + run, Name = "Example", ManifestDate = DateTime.Today, NoOfTasks = 1 });
            dao.InsertTask(new Task { TaskId = taskId, ManifestId = "C" + run, TaskReference = "REF" + run, Name = "Example collection" });
            dao.InsertWaybill(new List<Waybill> { new Waybill { WaybillId = waybillId, Barcode = barcode, CollectionId = taskId, SenderName = "Acme Stores", SenderTel = "011 555 0100", RecipientName = "Jane Doe", NumberOfParcels = 2 } });
            dao.InsertParcel(new List<Parcel> { new Parcel { ParcelId = waybillId + "-1", Barcode = barcode + "-1", WaybillId = waybillId, Description = "box" }, new Parcel { ParcelId = waybillId + "-2", Barcode = barcode + "-2", WaybillId = waybillId, Description = "bag" } });

            foreach (DataRow waybill in dao.GetWaybillByTask(taskId).Tables[0].Rows)
            {
                Console.WriteLine("Waybill {0}: from {1} ({2}) to {3}, {4} parcels", waybill["Barcode"], waybill["Sender_Name"], waybill["Sender_Tel"], waybill["Recipient_Name"], waybill["Number_Of_Parcels"]);
                // Parcels are looked up by the waybill's Barcode column, not by its WaybillId, and
                // both prints read underscore column names from the first table.
                foreach (DataRow parcel in dao.getParcelByWaybill(waybill["Barcode"].ToString()).Tables[0].Rows)
                    Console.WriteLine("  Parcel {0}: {1}", parcel["Barcode"], parcel["Description"]);
            }
        }
    }
}
