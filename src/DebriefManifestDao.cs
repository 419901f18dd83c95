/*
 * Reads pending debrief data and shapes it into business objects for collection manifests, ad hoc
 * collections, delivery sheets, edit-waybill requests and EOT/SOT mobile events, and writes event
 * and task status changes back. Each reader runs one Db.GetDataSet call and walks its first table
 * row by row. For many rows it makes more calls, per task, shipment, waybill or parcel, through Db
 * or a ManifestDao instance it creates itself, and nests the results into lists. The class has no
 * fields, so calls share no state and can come in any order. Most readers catch any exception,
 * pass the message and stack trace to Db.LogError and return null, so a single bad row discards
 * the whole batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using LANRITOR.BusinessLayer.BusinessObjects;
using System.Collections;
namespace LANRITOR.DataLayer.DataObjects
{
    /// <summary>
    /// Every method works only on its own locals, so one instance can be reused or shared between
    /// callers without carrying anything from call to call.
    /// </summary>
    public class DebriefManifestDao
    {
        /// <summary>
        /// Takes no input and returns nothing; it only hands the name "ValidCollManifest" to
        /// Db.Update, so what it changes is decided entirely by that name.
        /// </summary>
        public void ValidCollManifest()
        {
            Db.Update("ValidCollManifest");
        }

        /// <summary>
        /// Builds the collection debrief list from the rows of "getDebriefCollManifest". Each row
        /// is a task. Its shipments (or waybills) and their parcels are fetched, and one
        /// CollectionDetail is added per shipment row that has at least one parcel barcode. A task
        /// whose shipment lookup gives null or no rows still gets a single placeholder entry. Any
        /// exception, including a bad date or parcel count in one row, returns null instead of a
        /// partial list.
        /// </summary>
        public IList<CollectionDetail> getDebriefCollManifest()
        {

            DataSet ds = new DataSet();
            CollectionDetail colectionD = new CollectionDetail();
            string manifestNumber = "";
            string lineNumber = "";
            string taskreference = "";
            string shipmentstatus = "";
            String paymenttype = "";
            String consignmenttype = "";
            int numberOfItems = 0;
            string waybillNumber = "";
            string hawbnumber = "";
            string parcelNumber = "";
            string cashOnSentAmount = "";
            string cashOnDeliveryAmount = "";
            String debriefingBranch = "";
            string excpCode = "";
            string shipmentdescreption = "";
            string parceldesc = "";
            string taskId = "";
            string eventTypeId = "";
            string postalCode = "";
            // Used only for events other than types 11 and 31, and only when their
            // Service_Type_Code is empty.
            string defaultServiceCode = "ONX";
            IList<CollectionDetail> collectionDebrief = null;
            DataSet dsParcel = new DataSet();
            DataSet dsShiment = new DataSet();
            DateTime timestamp = DateTime.Now;
            string cashAmount = "";
            string mpesaNumber = "";
            string costCentre = "";
            string ID = "";
            string directdelivery = "No";
            string directMani = string.Empty;
            string orgBranch = string.Empty;
            string driverCode = string.Empty;
            // A single ManifestDao serves every shipment and parcel lookup in the loop below.
            ManifestDao MDao = new ManifestDao();
            string taskProfile = "";
            string serviceTyepCode=string.Empty;
            try
            {
                collectionDebrief = new List<CollectionDetail>();
                // If no table comes back, the Tables[0] access below throws, and the outer catch
                // returns null.
                ds = Db.GetDataSet("getDebriefCollManifest");

                // The working variables are declared outside this loop, so any field a branch does
                // not set keeps the previous row's value. shipmentstatus and paymenttype are never
                // assigned and stay "" for every entry.
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string manifestId = ds.Tables[0].Rows[i]["Manifest_Id"].ToString();
                    // These three are reset for each task so that a placeholder entry never
                    // carries the previous task's shipment barcode, parcel list or count.
                    hawbnumber = "";
                    parcelNumber = "";
                    numberOfItems = 0;
                    // Compared without regard to case, so "Yes", "YES" and "yes" all count as a
                    // direct delivery.
                    directdelivery = ds.Tables[0].Rows[i]["DirectDelivery"].ToString();
                    // For direct deliveries directMani gets the "D" prefix used by delivery
                    // manifest IDs, so "1234" becomes "D1234". Otherwise it is empty.
                    if (directdelivery.ToUpper() == "YES") directMani = "D" + manifestId;
                    else directMani = string.Empty;
                    orgBranch = ds.Tables[0].Rows[i]["OrginCode"].ToString();
                    driverCode = ds.Tables[0].Rows[i]["Driver_Code"].ToString();
                    // Strips a leading "C", so "C1234" gives manifestNumber "1234". An id that
                    // does not start with "C" leaves manifestNumber as it was for the previous row
                    // ("" on the first row). An empty Manifest_Id makes Substring throw, which
                    // fails the whole call.
                    if (manifestId.Substring(0, 1) == "C") manifestNumber = manifestId.Substring(1, manifestId.Length - 1);
                    taskId = ds.Tables[0].Rows[i]["Task_Id"].ToString();
                    serviceTyepCode = ds.Tables[0].Rows[i]["Task_Profile"].ToString();
                    // getLineNumber turns a task id such as "T55_2" into line "3", and one without
                    // an underscore into "1".
                    lineNumber = getLineNumber(taskId);
                    taskreference = ds.Tables[0].Rows[i]["TaskReference"].ToString();

                    eventTypeId = ds.Tables[0].Rows[i]["Event_Type_Id"].ToString();
                    postalCode = ds.Tables[0].Rows[i]["Postal_Code"].ToString();
                    // Event types 11 and 31 give consignment flag "N" and an exception code that
                    // defaults to "DL". Every other event type gives "Y" and carries the cash
                    // amount, ID number and cost centre, with no exception code.
                    if (eventTypeId == "11" || eventTypeId == "31")
                    {
                        consignmenttype = "N";
                        waybillNumber = ds.Tables[0].Rows[i]["Service_Type_Code"].ToString();
                        try
                        {
                            // An empty or unparseable Event_Datetime (a null column also reads as
                            // "") makes Convert.ToDateTime throw. The rethrow hands that exception
                            // to the outer catch, so the method returns null for the whole batch.
                            timestamp = System.Convert.ToDateTime(ds.Tables[0].Rows[i]["Event_Datetime"].ToString());
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }

                        cashOnSentAmount = "";
                        cashOnDeliveryAmount = "";
                        debriefingBranch = ds.Tables[0].Rows[i]["DebriefBranchCode"].ToString();
                        mpesaNumber = "";
                        cashAmount = "";
                        ID = "";
                        costCentre = "";
                        // A null column turns into "" through DBNull.ToString, so both null and
                        // empty codes become "DL".
                        if (ds.Tables[0].Rows[i]["Exception_Type_Code"].ToString() == "") excpCode = "DL";
                        else excpCode = ds.Tables[0].Rows[i]["Exception_Type_Code"].ToString();
                        shipmentdescreption = "";
                    }
                    else
                    {
                        cashAmount = ds.Tables[0].Rows[i]["CashAmount"].ToString();
                        ID = ds.Tables[0].Rows[i]["IDnumber"].ToString();
                        costCentre = ds.Tables[0].Rows[i]["CostCentre"].ToString();
                        consignmenttype = "Y";
                        // An empty service type code is replaced by defaultServiceCode, so ""
                        // becomes "ONX", while any other value passes through unchanged.
                        waybillNumber = ds.Tables[0].Rows[i]["Service_Type_Code"].ToString() == "" ? defaultServiceCode : ds.Tables[0].Rows[i]["Service_Type_Code"].ToString();
                        try
                        {
                            timestamp = System.Convert.ToDateTime(ds.Tables[0].Rows[i]["Event_Datetime"].ToString());
                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }

                        cashOnSentAmount = "";
                        cashOnDeliveryAmount = "";
                        debriefingBranch = ds.Tables[0].Rows[i]["DebriefBranchCode"].ToString();
                        mpesaNumber = "";
                        excpCode = "";
                        // parceldesc is never given a non-empty value anywhere, so every entry
                        // carries "" for it.
                        parceldesc = "";
                        shipmentdescreption = "";
                    }

                    // This list is used only by the two placeholder branches. The shipment loop
                    // gives each entry its own fresh list, so no two CollectionDetails share one.
                    IList<WaybillDetail> lstWaybill = new List<WaybillDetail>();
                    // Task profiles WAYBILLQTY and WAYBILL are looked up through shipments, and
                    // every other profile through waybills. The same test is repeated inside the
                    // loop to pick the matching parcel lookup.
                    if (serviceTyepCode == "WAYBILLQTY" || serviceTyepCode == "WAYBILL")
                        dsShiment = MDao.GetShipmentWaybillByTask(taskId);
                    else dsShiment = MDao.GetWaybillByTask(taskId);


                    // There are three outcomes. A null dataset or one with zero rows yields one
                    // placeholder entry. Rows yield one entry per shipment row whose parcel lookup
                    // gives at least one barcode.
                    if (dsShiment != null)
                    {

                        if (dsShiment.Tables[0].Rows.Count > 0)
                        {
                            for (int j = 0; j < dsShiment.Tables[0].Rows.Count; j++)
                            {
                                lstWaybill = new List<WaybillDetail>();
                                DataRow dr = dsShiment.Tables[0].Rows[j];

                                hawbnumber = dr["Barcode"].ToString();
                                // Convert.ToInt32 throws on an empty or non-integer parcel count
                                // such as "2.5", which fails the whole call.
                                numberOfItems = System.Convert.ToInt32(dr["Number_Of_Parcels"].ToString());
                                if (serviceTyepCode == "WAYBILLQTY" || serviceTyepCode == "WAYBILL")
                                {
                                    string ShimentId = dr["Shipment_Id"].ToString();
                                    // Shipment profiles find parcels by the parent Shipment_Id.
                                    // The others find them by the shipment barcode held in
                                    // hawbnumber.
                                    dsParcel = MDao.GetShipmentParcelByParentId(ShimentId);
                                }
                                else dsParcel = MDao.getParcelByWaybill(hawbnumber);

                                // Cleared before each shipment so barcodes from the previous
                                // shipment are not joined onto this one.
                                parcelNumber = "";
                                IList<ParcelDetail> parcelLst = new List<ParcelDetail>();
                                if (dsParcel != null)
                                {
                                    if (dsParcel.Tables[0].Rows.Count > 0)
                                    {
                                        for (int k = 0; k < dsParcel.Tables[0].Rows.Count; k++)
                                        {
                                            DataRow drPar = dsParcel.Tables[0].Rows[k];
                                            string barcode = drPar["Barcode"].ToString();
                                            // Barcodes are joined with "; ", so parcels P1, P2 and
                                            // P3 give "P1; P2; P3".
                                            if (parcelNumber == "") parcelNumber = barcode;
                                            else
                                                parcelNumber = parcelNumber + "; " + barcode;
                                            // The barcode fills both of the first two arguments.
                                            // The count passed is the shipment's
                                            // Number_Of_Parcels, not a per-parcel value.
                                            ParcelDetail parcelDetail = new ParcelDetail(barcode, barcode, drPar["Description"].ToString(),
                                                drPar["ParcelStatus"].ToString(), numberOfItems.ToString());
                                            parcelLst.Add(parcelDetail);
                                        }
                                    }
                                    else
                                    {
                                        // With no parcel rows, parcelNumber stays empty, so the
                                        // check below skips this shipment and no entry is added
                                        // for it.
                                        numberOfItems = 1;
                                        parcelNumber = "";
                                    }
                                }

                                else
                                {
                                    numberOfItems = 1;
                                    parcelNumber = "";
                                }
                                // Only shipments with at least one parcel barcode produce an
                                // entry. So a task whose shipments all lack parcels yields no
                                // CollectionDetail at all, while a task with no shipment rows gets
                                // a placeholder.
                                if (!string.IsNullOrEmpty(parcelNumber))
                                {
                                    // The shipment barcode is the first argument, and the joined
                                    // barcode string and the parcel list come last. Every sender
                                    // and recipient column must be present in the shipment result,
                                    // or the indexer throws and the batch fails.
                                    WaybillDetail waybillDetail = new WaybillDetail(hawbnumber, "",
                                     dr["Sender_Name"].ToString(), dr["Sender_Contact"].ToString(),
                                     dr["Sender_Address1"].ToString(), dr["Sender_Address2"].ToString(), dr["Sender_Address3"].ToString(),
                                     dr["Sender_Address4"].ToString(), dr["Sender_Suburb"].ToString(), dr["Sender_Town"].ToString(),
                                     dr["Sender_Country"].ToString(), dr["Sender_Postal_Code"].ToString(), dr["Sender_Tel"].ToString(),
                                     dr["Shipper_Reference"].ToString(), dr["Consignment_Type_Code"].ToString(), dr["Shipment_Is_Insured"].ToString(), dr["Insured_Value"].ToString(),
                                     dr["Consignee_Site_Code"].ToString(), dr["Recipient_Name"].ToString(), dr["Recipient_Contact"].ToString(), dr["Recipient_Address1"].ToString(),
                                     dr["Recipient_Address2"].ToString(), dr["Recipient_Address3"].ToString(), dr["Recipient_Address4"].ToString(), dr["Recipient_Suburb"].ToString(),
                                     dr["Recipient_Town"].ToString(), dr["Recipient_Country"].ToString(), dr["Recipient_Postal_Code"].ToString(),
                                     dr["Recipient_Tel1"].ToString(), dr["Recipient_Tel2"].ToString(), dr["Recipient_Tel3"].ToString(), dr["ContentDescription"].ToString(),
                                    dr["Service_Type_Code"].ToString(), dr["Special_Instruction"].ToString(), numberOfItems.ToString(), parcelNumber,
                                      dr["Weight"].ToString(), parcelLst);
                                    lstWaybill.Add(waybillDetail);
                                    // waybillNumber here holds the service type code chosen above,
                                    // and hawbnumber holds the shipment barcode.
                                    colectionD = new CollectionDetail(manifestNumber, lineNumber, taskreference, consignmenttype, waybillNumber, hawbnumber, numberOfItems.ToString(), parcelNumber, shipmentstatus,
                                        paymenttype, cashOnSentAmount, cashOnDeliveryAmount, debriefingBranch, excpCode, mpesaNumber, parceldesc, shipmentdescreption,
                                        lstWaybill, cashAmount, costCentre, ID, directdelivery, directMani, orgBranch, driverCode);
                                    collectionDebrief.Add(colectionD);
                                }
                            }
                        }
                        else
                        {
                            // Placeholder for a task whose shipment lookup returned no rows.
                            // numberOfItems was reset to 0 for this task, so the placeholder
                            // parcel and entry report "0" items and an empty barcode.
                            IList<ParcelDetail> lstParcels = new List<ParcelDetail>();
                            ParcelDetail parcel = new ParcelDetail("", "", "", "", numberOfItems.ToString());
                            lstParcels.Add(parcel);
                            // Apart from hawbnumber (empty here) and the item count, every
                            // address, contact and reference argument is an empty string.
                            WaybillDetail waybillDetail = new WaybillDetail(hawbnumber, "",
                                    "", "",
                                     "", "", "",
                                      "", "", "",
                                 "", "", "",
                               "", "", "", "",
                              "", "", "", "",
                              "", "", "", "",
                              "", "", "", "",
                             "", "", "", "", "",
                               numberOfItems.ToString(), "",
                                "", lstParcels);
                            lstWaybill.Add(waybillDetail);
                            colectionD = new CollectionDetail(manifestNumber, lineNumber, taskreference, consignmenttype, waybillNumber, hawbnumber, numberOfItems.ToString(),
                                parcelNumber, shipmentstatus, paymenttype, cashOnSentAmount, cashOnDeliveryAmount, debriefingBranch, excpCode, mpesaNumber, parceldesc, shipmentdescreption,
                                lstWaybill, cashAmount, costCentre, ID, directdelivery, directMani, orgBranch, driverCode);
                            collectionDebrief.Add(colectionD);
                        }
                    }
                    else
                    {
                        // Same placeholder as above, for a shipment lookup that returned null
                        // rather than an empty table.
                        IList<ParcelDetail> lstParcels = new List<ParcelDetail>();
                        ParcelDetail parcel = new ParcelDetail("", "", "", "", numberOfItems.ToString());
                        lstParcels.Add(parcel);
                        WaybillDetail waybillDetail = new WaybillDetail(hawbnumber, "",
                                "", "",
                                 "", "", "",
                                  "", "", "",
                             "", "", "",
                           "", "", "", "",
                          "", "", "", "",
                          "", "", "", "",
                          "", "", "", "",
                         "", "", "", "", "",
                           numberOfItems.ToString(), "",
                            "", lstParcels);
                        lstWaybill.Add(waybillDetail);
                        colectionD = new CollectionDetail(manifestNumber, lineNumber, taskreference, consignmenttype, waybillNumber, hawbnumber, numberOfItems.ToString(),
                            parcelNumber, shipmentstatus, paymenttype, cashOnSentAmount, cashOnDeliveryAmount, debriefingBranch, excpCode, mpesaNumber, parceldesc, shipmentdescreption,
                            lstWaybill, cashAmount, costCentre, ID, directdelivery, directMani, orgBranch, driverCode);
                        collectionDebrief.Add(colectionD);
                    }
                }
                return collectionDebrief;
            }
            catch (Exception ex)
            {
                // The exception message and stack trace are joined with "-" into a single
                // argument. The list built so far is discarded.
                Db.LogError("getDebriefCollManifest", "", "", ex.Message + "-" + ex.StackTrace, "", "", "Exception", "", "");

                return null;
            }
        }


        /// <summary>
        /// Returns one AdhocCollManifest per row of "GetAdhocCollManifest", carrying its branch,
        /// route, date, vehicle code and driver code. Manifest, vehicle and driver references,
        /// subcontractor, zone controller and debrief branch are all set to empty, and the fourth
        /// constructor argument is null.
        /// </summary>
        public IList<AdhocCollManifest> GetAdhocCollManifest(out string taskId)
        {
            DataSet ds = new DataSet();
            string manifestNumber = string.Empty;
            string manifestDate = string.Empty;
            string vehicleCode = string.Empty;
            string driverCode = string.Empty;
            string branchCode = string.Empty;
            string orgBranch = string.Empty;
            string subcontractor = string.Empty;
            string zonecontroller = string.Empty;
            string debriefbranchcode = string.Empty;
            string routeCode = string.Empty;
            IList<AdhocCollManifest> collectionDebrief = new List<AdhocCollManifest>();
            DataSet dsParcel = new DataSet();
            DateTime timestamp = DateTime.Now;

            // An out parameter must be assigned before any return. Setting it here means an empty
            // result or an early failure leaves it as "".
            taskId = string.Empty;
            try
            {
                ds = Db.GetDataSet("GetAdhocCollManifest");

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Overwritten on every row, so the caller receives the TaskId of the last row
                    // read, or of the last row reached before an exception.
                    taskId = ds.Tables[0].Rows[i]["TaskId"].ToString();
                    CollectionManifest manifest = new CollectionManifest();
                    manifest.ManifestReference = string.Empty;
                    manifest.BranchCode = ds.Tables[0].Rows[i]["BranchCode"].ToString();
                    manifest.RouteCode = ds.Tables[0].Rows[i]["RouteCode"].ToString();
                    manifest.SubcontractorReference = string.Empty;
                    manifest.ZoneController = string.Empty;
                    manifest.DebriefAtBranchCode = string.Empty;
                    manifest.ManifestDate = ds.Tables[0].Rows[i]["ManifestDate"].ToString();

                    Vehiclecoll Vehicle = new Vehiclecoll();
                    Vehicle.VehicleCode = ds.Tables[0].Rows[i]["VehicleCode"].ToString();

                    Vehicle.ManifestReference = string.Empty;
                    Drivercoll Driver = new Drivercoll();
                    Driver.DriverCode = ds.Tables[0].Rows[i]["DriverCode"].ToString();
                    Driver.ManifestReference = string.Empty;

                    AdhocCollManifest lstManifest = new AdhocCollManifest(manifest, Vehicle, Driver, null);
                    collectionDebrief.Add(lstManifest);
                }
                return collectionDebrief;
            }
            catch (Exception ex)
            {
                // Logged with a "Delivery Debrief is failed" description. The caller gets null,
                // while taskId may already hold a value.
                Db.LogError("getAdhocCollectionManifest", "", "", ex.Message, "", "Delivery Debrief is failed", "Exception", "", ex.StackTrace);

                return null;
            }
        }

        /// <summary>
        /// Builds one AdhocCollection per row of "getAdhocColl". Addresses are copied, empty
        /// streets become "N/A", and both suburbs are replaced by the suburb found for their postal
        /// code when one is found. Parcels come from a second query keyed by the row's Shipment_Id.
        /// </summary>
        public IList<AdhocCollection> getAdhocCollection()
        {

            DataSet ds = new DataSet();
            string barcode = string.Empty;
            // Each row overwrites this with its own accountReference column before the value is
            // used, so this initial value never reaches an output.
            string accountReference = "DLT001";
            string collectionDateTime = string.Empty;
            string consignorName = string.Empty;
            string consignorBuilding = string.Empty;
            string collectionStreet = string.Empty;
            string collectionSuburb = string.Empty;
            string collectionCity = string.Empty;
            string collectionPostalCode = string.Empty;
            string collectionContactPerson = string.Empty;
            string collectionContactNumber = string.Empty;
            string consigneeName = string.Empty;
            string deliveryBuilding = string.Empty;
            string deliveryStreet = string.Empty;
            string deliverySuburb = string.Empty;
            string deliveryCity = string.Empty;
            string deliveryPostalCode = string.Empty;
            string deliveryContactPerson = string.Empty;
            string deliveryContactNumber = string.Empty;
            string serviceTypeCode = string.Empty;
            string serviceTypeCategory = string.Empty;
            string parcelNumber = string.Empty;
            string waybillNumber = string.Empty;
            string barcodeNumber = string.Empty;
            string manifestReference = string.Empty;
            string shipmentId = string.Empty;
            IList<AdhocCollection> collectionDebrief = new List<AdhocCollection>();
            
            DataSet dsParcel = new DataSet();
            DateTime timestamp = DateTime.Now;

            try
            {
                ds = Db.GetDataSet("getAdhocColl");

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    barcode = ds.Tables[0].Rows[i]["waybillNumber"].ToString();
                    accountReference = ds.Tables[0].Rows[i]["accountReference"].ToString();
                    collectionDateTime = ds.Tables[0].Rows[i]["collectionDate"].ToString();
                    consignorName = ds.Tables[0].Rows[i]["consignorName"].ToString();
                    // The consignor building and collection city are always empty, even though the
                    // delivery side reads both from the row.
                    consignorBuilding = string.Empty;
                    // Only an empty street gets "N/A"; whitespace-only text passes through as is.
                    collectionStreet = ds.Tables[0].Rows[i]["collectionStreet"].ToString()==""?"N/A": ds.Tables[0].Rows[i]["collectionStreet"].ToString();
                    collectionSuburb = ds.Tables[0].Rows[i]["collectionSuburb"].ToString();
                    collectionCity = string.Empty;
                    collectionPostalCode = ds.Tables[0].Rows[i]["collectionPostalCode"].ToString();
                    // The suburb is read first so it can serve as the fallback when the postal
                    // code finds no suburb.
                    collectionSuburb = ValidateSuburb(collectionPostalCode, collectionSuburb);
                    collectionContactPerson = ds.Tables[0].Rows[i]["collectionContactPerson"].ToString();
                    collectionContactNumber = ds.Tables[0].Rows[i]["collectionContactNumber"].ToString();

                    consigneeName = ds.Tables[0].Rows[i]["consigneeName"].ToString();
                    deliveryBuilding = ds.Tables[0].Rows[i]["deliveryBuilding"].ToString();
                    deliveryStreet = ds.Tables[0].Rows[i]["deliveryStreet"].ToString()==""?"N/A": ds.Tables[0].Rows[i]["deliveryStreet"].ToString();
                    deliverySuburb = ds.Tables[0].Rows[i]["deliverySuburb"].ToString();
                    deliveryCity = ds.Tables[0].Rows[i]["deliveryCity"].ToString();
                    deliveryPostalCode = ds.Tables[0].Rows[i]["deliveryPostalCode"].ToString();
                    // Same lookup for the delivery side, so each row makes two suburb queries plus
                    // one parcel query.
                    deliverySuburb = ValidateSuburb(deliveryPostalCode, deliverySuburb);
                    deliveryContactPerson = ds.Tables[0].Rows[i]["deliveryContactPerson"].ToString();
                    deliveryContactNumber = ds.Tables[0].Rows[i]["deliveryContactNumber"].ToString();
                    serviceTypeCode = ds.Tables[0].Rows[i]["serviceTypeCode"].ToString();
                    serviceTypeCategory = string.Empty;
                    waybillNumber = string.Empty;
                    barcodeNumber = string.Empty;
                    manifestReference = ds.Tables[0].Rows[i]["manifestReference"].ToString();
                    shipmentId = ds.Tables[0].Rows[i]["Shipment_Id"].ToString();
                    SqlParameter[] param = new SqlParameter[1];
                    param[0] = new SqlParameter("@ShipmentId", shipmentId);
                    // If no table comes back, the Tables[0] access in the loop below throws, which
                    // fails the whole call.
                    dsParcel = Db.GetDataSet("getAdhocParcelShipment", param);
                    IList<AdhocParcel> lstParcels = new List<AdhocParcel>();
                    for (int j = 0; j < dsParcel.Tables[0].Rows.Count; j++)
                    {
                        parcelNumber = dsParcel.Tables[0].Rows[j]["ParcelNumber"].ToString();
                        // Every parcel gets the row's waybill barcode, its own ParcelNumber, and
                        // fixed constants ("1" four times, then "N/A" and three empty strings)
                        // rather than values from the data.
                        AdhocParcel parcel = new AdhocParcel(barcode, parcelNumber, "1", "1", "1", "1", "N/A", "", "", "");
                        lstParcels.Add(parcel);
                    }
                                     
                    AdhocCollection adhocCol = new AdhocCollection(barcode, accountReference, collectionDateTime, consignorName, consignorBuilding,
                        collectionStreet, collectionSuburb, collectionCity, collectionPostalCode, collectionContactPerson,
                        collectionContactNumber, consigneeName, deliveryBuilding, deliveryStreet, deliverySuburb, deliveryCity,
                        deliveryPostalCode, deliveryContactPerson, deliveryContactNumber, serviceTypeCode, serviceTypeCategory,
                        waybillNumber, barcodeNumber, manifestReference, lstParcels);

                    collectionDebrief.Add(adhocCol);

                }
                return collectionDebrief;
            }
            catch (Exception ex)
            {
                Db.LogError("getAdhocCollection", "", "", ex.Message, "", "Delivery Debrief is failed", "Exception", "", ex.StackTrace);

                return null;
            }
        }

        /// <summary>
        /// Looks up the suburb for a postal code and returns it trimmed, so "  Central " becomes
        /// "Central". If there is no row, or the value is blank, the caller's Suburb is returned
        /// unchanged. Errors are logged under the name "getAdhocCollection" and also return the
        /// original Suburb, so a failed lookup never fails the caller.
        /// </summary>
        private string ValidateSuburb(string PostalCode, string Suburb)
        {
            DataSet dsSuburb = new DataSet();
            string suburb = "";
            try
            {
                SqlParameter[] param = new SqlParameter[1];
                param[0] = new SqlParameter("@PostalCode", PostalCode);
                dsSuburb = Db.GetDataSet("getSuburbByPostalCode", param);

                if (dsSuburb.Tables[0].Rows.Count > 0) suburb = dsSuburb.Tables[0].Rows[0][0].ToString().Trim();

                if (suburb != "") Suburb = suburb;

                return Suburb;
            }
            catch (Exception ex)
            {
                Db.LogError("getAdhocCollection", "", "", ex.Message, "", "Delivery Debrief is failed", "Exception", "", ex.StackTrace);

                return Suburb;
            }

        }
        
            /// <summary>
            /// Takes the part after a single underscore and adds one: "T55_0" gives "1" and "T55_4"
            /// gives "5". With no underscore, or more than one ("A_B_C"), it returns "1". A
            /// non-numeric suffix such as "T55_x" makes Convert.ToInt32 throw, and each caller's
            /// catch turns that into a null result.
            /// </summary>
            private string getLineNumber(String taskID)
            {

                int lineno = 1;
                var split = taskID.Split('_');
                if (split.Count() == 2)
                {
                    lineno = Convert.ToInt32(split[1]) + 1;
                }
                return lineno.ToString();

            }

            /// <summary>
            /// Builds the delivery sheet debrief list from "getDeliverySheetDebrief". It sets a
            /// YES/NO returned flag and an exception code for each row, then keeps or drops the row
            /// by shipment type, task type and parcel. The out values come from the last row read
            /// and are also set when an exception occurs. A null dataset gives an empty list with
            /// type 0.
            /// </summary>
            public IList<DeliverySheetDebrief> getDeliverySheetDebrief(out int taskType, out string taskProfile)
            {
                string Manifest_Id = "";
                string parcelNumber = "";
                string hawbnumber = "";
                string consignmenttype = "";
                string excpCode = "";
                string shipmentdescreption = "";
                string cashOnSentAmount = "";
                string mpesaNumber = "";
                string costCentre = "";
                string ID = "";
                string eventID = "";
                string driverCode = string.Empty;
                // Holds the last parcel number that was kept or checked, so that consecutive
                // repeats of the same parcel are dropped.
                string previousParcel = string.Empty;
                // Shipment type from the data, not the same thing as consignmenttype, which holds
                // the YES/NO flag.
                string consignmentType = string.Empty;
                string shipmentReference = string.Empty;
                string parentShipmentType = string.Empty;
                string parentShipmentRef = string.Empty;
                string status = string.Empty;

                int type = 0;
                string taskProfileService = string.Empty;
                int expQty = 0; int actQty = 0; int endQty = 0;
                IList<DeliverySheetDebrief> deliverSheetDebrief = new List<DeliverySheetDebrief>();
                DataSet ds = new DataSet();
                try
                {
                    ds = Db.GetDataSet("getDeliverySheetDebrief");
                    if (ds != null)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            string evtId = ds.Tables[0].Rows[i]["Event_Type_Id"].ToString();
                            eventID = ds.Tables[0].Rows[i]["Event_Id"].ToString();
                            // The shipment columns and Task_Type_Id are read only when the result
                            // has more than 15 columns. All rows share one schema, so either every
                            // row reads them or none does. With none, consignmentType stays "" and
                            // type stays 0.
                            if (ds.Tables[0].Columns.Count > 15)
                            {
                                consignmentType = ds.Tables[0].Rows[i]["Shipment_Type"].ToString();
                                shipmentReference = ds.Tables[0].Rows[i]["Shipment_Reference"].ToString();
                                parentShipmentType = ds.Tables[0].Rows[i]["ParentShmtType"].ToString();
                                parentShipmentRef = ds.Tables[0].Rows[i]["ParentShmtRef"].ToString();
                                status = ds.Tables[0].Rows[i]["Shipment_Status"].ToString();
                                type = System.Convert.ToInt32(ds.Tables[0].Rows[i]["Task_Type_Id"].ToString());
                            }
                            // Profile and quantities are read only when there are at least 26
                            // columns. Otherwise the quantities stay 0, so the mismatch test below
                            // never holds.
                            if (ds.Tables[0].Columns.Count >= 26)
                            {
                                taskProfileService = ds.Tables[0].Rows[i]["Task_Profile"].ToString();
                                // Going through double accepts decimal text: "3.0" gives 3, and
                                // "2.6" rounds to 3. An empty value throws, which returns null.
                                expQty = System.Convert.ToInt32(System.Convert.ToDouble(ds.Tables[0].Rows[i]["Expected_Quantity"].ToString()));
                                actQty = System.Convert.ToInt32(System.Convert.ToDouble(ds.Tables[0].Rows[i]["Actual_Quantity"].ToString()));
                                endQty = System.Convert.ToInt32(System.Convert.ToDouble(ds.Tables[0].Rows[i]["Endorsed_Quantity"].ToString()));
                            }
                            // Event types 11, 31 and 21 are always flagged "YES" and keep the
                            // row's own exception code. All other rows decide the flag from the
                            // shipment and parcel status.
                            if (evtId == "11" || evtId == "31" || evtId == "21")
                            {
                                Manifest_Id = ds.Tables[0].Rows[i]["Manifest_Id"].ToString();
                                // Strips a leading "D", so "D1234" becomes "1234". An empty
                                // Manifest_Id makes Substring throw.
                                if (Manifest_Id.Substring(0, 1) == "D") Manifest_Id = Manifest_Id.Substring(1, Manifest_Id.Length - 1);
                                hawbnumber = "";
                                parcelNumber = ds.Tables[0].Rows[i]["Parcel_Id"].ToString() == "--" ? ds.Tables[0].Rows[i]["Parcel_Id"].ToString() : ds.Tables[0].Rows[i]["Parcel_Id"].ToString();
                                consignmenttype = "YES";
                                excpCode = ds.Tables[0].Rows[i]["Exception_Type_Code"].ToString();
                                shipmentdescreption = "";

                            }
                            else
                            {
                                Manifest_Id = ds.Tables[0].Rows[i]["Manifest_Id"].ToString();
                                Manifest_Id = ds.Tables[0].Rows[i]["Manifest_Id"].ToString();
                                if (Manifest_Id.Substring(0, 1) == "D") Manifest_Id = Manifest_Id.Substring(1, Manifest_Id.Length - 1);
                                hawbnumber = "";
                                parcelNumber = ds.Tables[0].Rows[i]["Parcel_Id"].ToString() == "--" ? ds.Tables[0].Rows[i]["Parcel_Id"].ToString() : ds.Tables[0].Rows[i]["Parcel_Id"].ToString();
                                string parcelStatus = ds.Tables[0].Rows[i]["ParcelStatus"].ToString();
                                shipmentdescreption = "";

                                // The checks are tried in order. A shipment status of Endorsed or
                                // Scanned Depot comes first. Next is a quantity mismatch with some
                                // endorsed (expected 5, actual 3, endorsed 2 gives "YES"). Next is
                                // the parcel's own status. Only after all three does the row get
                                // "NO" with no code.
                                if (status == "Endorsed" || status == "Scanned Depot")
                                {
                                    consignmenttype = "YES";
                                    // GetReturnedReasonByShipment returns "" when nothing is found
                                    // or the query fails, so a "YES" row can still end up with an
                                    // empty code.
                                    excpCode = GetReturnedReasonByShipment(shipmentReference);
                                }
                                else if (expQty != actQty && endQty > 0)
                                {
                                    consignmenttype = "YES";
                                    excpCode = GetReturnedReasonByShipment(shipmentReference);
                                }
                                else if (parcelStatus == "Endorsed" || parcelStatus == "Scanned Depot")
                                {
                                    consignmenttype = "YES";
                                    // When only the parcel is flagged, the reason is looked up by
                                    // parcel number rather than by shipment.
                                    excpCode = getParcelReturnedReason(parcelNumber);
                                }
                                else
                                {
                                    consignmenttype = "NO";
                                    excpCode = "";
                                }

                            }

                            // These are read for every row whatever the event type, so each kept
                            // entry carries its own row's cash, M-Pesa, cost centre, ID and
                            // driver.
                            cashOnSentAmount = ds.Tables[0].Rows[i]["CashAmount"].ToString();
                            mpesaNumber = ds.Tables[0].Rows[i]["Mpesa"].ToString();
                            costCentre = ds.Tables[0].Rows[i]["CostCentre"].ToString();
                            ID = ds.Tables[0].Rows[i]["IDNumber"].ToString();
                            driverCode = ds.Tables[0].Rows[i]["Driver_Code"].ToString();


                            // Rows with a shipment type are added without any dedupe or
                            // exception-code check.
                            if (!string.IsNullOrEmpty(consignmentType))
                            {
                                DeliverySheetDebrief dsB = new DeliverySheetDebrief(Manifest_Id, hawbnumber, parcelNumber,
                                    consignmenttype, excpCode, shipmentdescreption, cashOnSentAmount,
                                    mpesaNumber, costCentre, ID, eventID, driverCode, consignmentType, shipmentReference,
                                    parentShipmentType, parentShipmentRef);
                                deliverSheetDebrief.Add(dsB);
                            }
                            else
                            {
                                // Task type 4 rows are always added. continue skips the parcel
                                // dedupe and leaves previousParcel untouched.
                                if (type == 4)
                                {
                                    DeliverySheetDebrief dsB = new DeliverySheetDebrief(Manifest_Id, hawbnumber, parcelNumber,
                                    consignmenttype, excpCode, shipmentdescreption, cashOnSentAmount,
                                    mpesaNumber, costCentre, ID, eventID, driverCode, consignmentType, shipmentReference,
                                    parentShipmentType, parentShipmentRef);
                                    deliverSheetDebrief.Add(dsB);
                                    continue;
                                }
                                // Dedupe compares only with the last parcel checked, so it removes
                                // adjacent repeats alone: P1, P1, P2 keeps P1 and P2, but P1, P2,
                                // P1 keeps all three.
                                if (parcelNumber != "")
                                {
                                    if (consignmenttype == "YES")
                                    {
                                        // A "YES" row with an empty exception code is dropped and
                                        // does not update previousParcel, so a later row for the
                                        // same parcel that has a code is still kept.
                                        if (excpCode != "")
                                        {
                                            if (previousParcel != parcelNumber)
                                            {
                                                DeliverySheetDebrief dsB = new DeliverySheetDebrief(Manifest_Id, hawbnumber, parcelNumber,
                                                     consignmenttype, excpCode, shipmentdescreption, cashOnSentAmount,
                                                     mpesaNumber, costCentre, ID, eventID, driverCode, consignmentType, shipmentReference,
                                                    parentShipmentType, parentShipmentRef);
                                                deliverSheetDebrief.Add(dsB);
                                            }
                                            previousParcel = parcelNumber;
                                        }
                                    }
                                    else
                                    {
                                        if (previousParcel != parcelNumber)
                                        {
                                            DeliverySheetDebrief dsB = new DeliverySheetDebrief(Manifest_Id, hawbnumber, parcelNumber,
                                                 consignmenttype, excpCode, shipmentdescreption, cashOnSentAmount,
                                                 mpesaNumber, costCentre, ID, eventID, driverCode, consignmentType, shipmentReference,
                                                    parentShipmentType, parentShipmentRef);
                                            deliverSheetDebrief.Add(dsB);

                                        }
                                        previousParcel = parcelNumber;
                                    }

                                }
                                else
                                {
                                    // Rows with no parcel number are always added, with no dedupe.
                                    DeliverySheetDebrief dsB = new DeliverySheetDebrief(Manifest_Id, hawbnumber, parcelNumber,
                                        consignmenttype, excpCode, shipmentdescreption, cashOnSentAmount,
                                        mpesaNumber, costCentre, ID, eventID, driverCode, consignmentType, shipmentReference,
                                                    parentShipmentType, parentShipmentRef);
                                    deliverSheetDebrief.Add(dsB);
                                }
                            }
                        }
                    }
                    // type and taskProfileService hold whatever the last row that had those
                    // columns set, or 0 and "" if no row did.
                    taskType = type;
                    taskProfile = taskProfileService;
                    return deliverSheetDebrief;
                }
                catch (Exception ex)
                {
                    // The task type and profile reached so far go into the log, and both out
                    // values are still set before null is returned.
                    Db.LogError("getDeliverySheetDebrief", type.ToString(), taskProfileService, ex.Message, "", "Delivery Debrief is failed", "Exception", "", ex.StackTrace);
                    taskType = type;
                    taskProfile = taskProfileService;
                    return null;
                }
            }

            /// <summary>
            /// Returns the first column of the first row, trimmed, from "GetExceptionByShipment"
            /// for the given shipment reference. No row gives "". Any exception is swallowed
            /// without logging and also gives "", so callers cannot tell a failed query from a
            /// missing reason.
            /// </summary>
            public string GetReturnedReasonByShipment(string shipmentRef)
            {
                string ReturnedReason = "";
                DataSet dsexception = new DataSet();
                try
                {
                    SqlParameter[] param = new SqlParameter[1];
                    param[0] = new SqlParameter("@ShipmentRef", shipmentRef);
                    dsexception = Db.GetDataSet("GetExceptionByShipment", param);

                    if (dsexception.Tables[0].Rows.Count > 0) ReturnedReason = dsexception.Tables[0].Rows[0][0].ToString().Trim();

                    return ReturnedReason;
                }
                catch { };
                return "";
            }

            private string getReturnedReasoncode(string returnReasonCode)
            {
                return "";
            }

            private string getParcelReturnedReason(string parcelNumber)
            {
                string ReturnedReason = "";
                DataSet dsparcel = new DataSet();
                try
                {
                    SqlParameter[] param = new SqlParameter[1];
                    param[0] = new SqlParameter("@ParcelID", parcelNumber);
                    dsparcel = Db.GetDataSet("getExceptionByParcel", param);

                    if (dsparcel.Tables[0].Rows.Count > 0) ReturnedReason = dsparcel.Tables[0].Rows[0][0].ToString().Trim();

                    return ReturnedReason;
                }
                catch { };
                return "";
            }

            /// <summary>
            /// Null becomes "", and each single quote is doubled, so "O'Neil" becomes "O''Neil" and
            /// stays inside the quoted literal in the statements below.
            /// </summary>
            private static string EscapeSql(string value)
            {
                return (value ?? string.Empty).Replace("'", "''");
            }

            /// <summary>
            /// Sets status 2 and the server's current time on every event of every task whose
            /// TaskReference matches. The argument is compared with TaskReference, not with
            /// Task_Id, so several tasks and many events can match.
            /// </summary>
            public void updateEvents(string taskID)
            {
                string sql = "update Event set Event_Status_Id=2,Debrief_Datetime=GetDATE() where Task_Id in ( select  Task_Id" +
        " from task where TaskReference = '" + EscapeSql(taskID) + "')";
                Db.Update(sql);
            }
            /// <summary>
            /// Task type 2 limits the update to event types 33 and 11. Any other taskType updates
            /// all of the matched tasks' events, just as the one-argument overload does.
            /// </summary>
            public void updateEvents(string taskID, int taskType)
            {
                string sql = "update Event set Event_Status_Id=2,Debrief_Datetime=GetDATE() where Task_Id in ( select  Task_Id" +
                             " from task where TaskReference = '" + EscapeSql(taskID) + "')";
                if (taskType == 2)
                    sql = sql + " And Event_Type_Id IN (33,11)";
                Db.Update(sql);
            }
            /// <summary>
            /// The parcel barcode leads to its waybill, and the waybill's Delivery_Id is matched
            /// against Event.Task_Id. Every event of that delivery is marked, not just one for the
            /// parcel.
            /// </summary>
            public void updateDelEvents(string parcelID)
            {
                string sql = "update Event set Event_Status_Id=2,Debrief_Datetime=GetDATE() " +
                    " where Task_Id in ( SELECT Delivery_Id FROM Waybill W JOIN Parcel p ON P.Waybill_Id = W.Waybill_Id WHERE P.Barcode ='" + EscapeSql(parcelID) + "')";
                Db.Update(sql);
            }
            public void updateEventById(string eventID)
            {
                // Event_Id is compared with a quoted string value; the column is not shown, so any
                // conversion is left to SQL Server.
                string sql = "update Event set Event_Status_Id=2,Debrief_Datetime=GETDATE() where Event_Id = '" + EscapeSql(eventID) + "'";
                Db.Update(sql);
            }
            public void updateEventById(string eventID, int eventStatusId)
            {
                // eventStatusId is an int, so it goes into the statement as bare digits; only the
                // event id needs quoting.
                string sql = "update Event set Event_Status_Id=" + eventStatusId + ",Debrief_Datetime=GetDATE() where Event_Id = '" + EscapeSql(eventID) + "'";
                Db.Update(sql);
            }

            public void UpdateUnsuccessEventById(string eventID)
            {
                // Unlike updateEventById, this sets status 2 but leaves Debrief_Datetime
                // unchanged.
                string sql = "update Event set Event_Status_Id=2 where Event_Id = '" + EscapeSql(eventID) + "'";
                Db.Update(sql);
            }

            public void UpdateTaskDebrief(string taskId, string manifestRef)
            {
                // Sets IsDebrief to 2 only for the task whose Task_Id matches; manifestRef plays
                // no part in the statement.
                string sql = "update Task set IsDebrief = 2 where Task_Id ='" + EscapeSql(taskId) + "'";
                Db.Update(sql);
            }
            public void updateTaskReference(string shmtBarcode, string taskReference)
            {
                SqlParameter[] param = new SqlParameter[2];
                param[0] = new SqlParameter("@ShipmentBarcode", shmtBarcode);
                param[1] = new SqlParameter("@TaskReference", taskReference);
                // Both values go as named SqlParameters to the "UpdateTaskReference" call instead
                // of being built into SQL text.
                Db.Update("UpdateTaskReference", param);
            }
            /// <summary>
            /// Builds an edit-waybill request from "GetEditWaybillDebrief" rows. Each row becomes
            /// one Waybill and one Item, added to two parallel lists at the same index. Those lists
            /// are nested into EsWaybills, then Request, then WayBillRequests. With no rows the
            /// request still comes back with two empty lists; only an exception gives null.
            /// </summary>
            public LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.WayBillRequests GetEditWaybillDebriefRequest()
            {
                string waybillNumber = string.Empty;
                string waybillDate = string.Empty;
                string serviceType = string.Empty;
                string consignorName = string.Empty;
                string consignorBuilding = string.Empty;
                string consignorStreet = string.Empty;
                string consignorSuburb = string.Empty;
                string consignorCity = string.Empty;
                string consignorPostalCode = string.Empty;
                string consignorContactName = string.Empty;
                string consignorContactTel = string.Empty;
                string numberOfItems = string.Empty;
                string consigneeSite = string.Empty;
                string consigneeName = string.Empty;
                string consigneeBuilding = string.Empty;
                string consigneeStreet = string.Empty;
                string consigneeSuburb = string.Empty;
                string consigneeCity = string.Empty;
                string consigneePostalCode = string.Empty;
                string consigneeContactName = string.Empty;
                string consigneeContactTel = string.Empty;

                string lineNumber = string.Empty;
                string quantity = string.Empty;
                string productCode = string.Empty;
                string description = string.Empty;
                string totalWeight = string.Empty;
                string length = string.Empty;
                string width = string.Empty;
                string height = string.Empty;
                string volumetricWeight = string.Empty;


                List<LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Waybill> LstWaybill = new List<LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Waybill>();
                List<LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Item> LstItems = new List<LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Item>();

                DataSet ds = new DataSet();
                LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Waybill objWaybill = new LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Waybill();
                LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Item objItems = new LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Item();
                try
                {
                    ds = Db.GetDataSet("GetEditWaybillDebrief");
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // Fresh objects for each row are needed because the lists hold references.
                        // Reusing one object would leave every list entry pointing at the last
                        // row's values.
                        objWaybill = new LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Waybill();
                        objItems = new LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Item();
                        objWaybill.waybillNumber = ds.Tables[0].Rows[i]["WaybillNumber"].ToString();
                        objWaybill.waybillDate = ds.Tables[0].Rows[i]["Waybill_Date"].ToString();
                        objWaybill.serviceType = ds.Tables[0].Rows[i]["ServiceType"].ToString();
                        objWaybill.consignorName = ds.Tables[0].Rows[i]["ConsignorName"].ToString();
                        objWaybill.consignorBuilding = ds.Tables[0].Rows[i]["ConsignorBuilding"].ToString();
                        objWaybill.consignorStreet = ds.Tables[0].Rows[i]["ConsignorStreet"].ToString();
                        objWaybill.consignorSuburb = ds.Tables[0].Rows[i]["ConsignorSuburb"].ToString();
                        objWaybill.consignorCity = ds.Tables[0].Rows[i]["ConsignorCity"].ToString();
                        objWaybill.consignorPostalCode = ds.Tables[0].Rows[i]["ConsignorPostalCode"].ToString();
                        objWaybill.consignorContactName = ds.Tables[0].Rows[i]["ConsignorContactName"].ToString();
                        objWaybill.consignorContactTel = ds.Tables[0].Rows[i]["ConsignorContactTel"].ToString();
                        objWaybill.numberOfItems = ds.Tables[0].Rows[i]["NumberOfItems"].ToString();
                        objWaybill.consigneeSite = ds.Tables[0].Rows[i]["ConsigneeSite"].ToString();
                        objWaybill.consigneeName = ds.Tables[0].Rows[i]["ConsigneeName"].ToString();
                        objWaybill.consigneeBuilding = ds.Tables[0].Rows[i]["ConsigneeBuilding"].ToString();
                        objWaybill.consigneeStreet = ds.Tables[0].Rows[i]["ConsigneeStreet"].ToString();
                        objWaybill.consigneeSuburb = ds.Tables[0].Rows[i]["ConsigneeSuburb"].ToString();
                        objWaybill.consigneeCity = ds.Tables[0].Rows[i]["ConsigneeCity"].ToString();
                        objWaybill.consigneePostalCode = ds.Tables[0].Rows[i]["ConsigneePostalCode"].ToString();
                        objWaybill.consigneeContactName = ds.Tables[0].Rows[i]["ConsigneeContactName"].ToString();
                        objWaybill.consigneeContactTel = ds.Tables[0].Rows[i]["ConsigneeContactTel"].ToString();

                        objItems.waybillNumber = ds.Tables[0].Rows[i]["WaybillNumber"].ToString();
                        string taskId = ds.Tables[0].Rows[i]["Task_Id"].ToString();
                        // The line number comes from Task_Id through getLineNumber, so "T55_1"
                        // becomes line "2", and a malformed suffix fails the whole request.
                        objItems.lineNumber = getLineNumber(taskId);
                        // Item quantity repeats the waybill's NumberOfItems. Product code,
                        // description and the dimension fields are always empty.
                        objItems.quantity = ds.Tables[0].Rows[i]["NumberOfItems"].ToString();
                        objItems.productCode = string.Empty;
                        objItems.description = string.Empty;
                        objItems.totalWeight = ds.Tables[0].Rows[i]["Weight"].ToString();
                        objItems.length = string.Empty;
                        objItems.width = string.Empty;
                        objItems.height = string.Empty;
                        objItems.volumetricWeight = string.Empty;

                        LstWaybill.Add(objWaybill);
                        LstItems.Add(objItems);
                    }

                    LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.EsWaybills esWaybills = new LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.EsWaybills();
                    esWaybills.Waybills = LstWaybill;
                    esWaybills.Items = LstItems;

                    LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Request request = new LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.Request();
                    request.esWaybills = esWaybills;

                    LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.WayBillRequests wayBillRequests = new LANRITOR.BusinessLayer.BusinessObjects.EditWaybill.WayBillRequests();
                    wayBillRequests.request = request;

                    return wayBillRequests;
                }
                catch (Exception ex)
                {
                    // Failures are logged under "getAdhocCollection" with a "Delivery Debrief is
                    // failed" description.
                    Db.LogError("getAdhocCollection", "", "", ex.Message, "", "Delivery Debrief is failed", "Exception", "", ex.StackTrace);

                    return null;

                }
            }

            /// <summary>
            /// Builds an EOT mobile-event request from "GetMobileEventDebrief". Each row becomes an
            /// EventDetail with driver, empty vehicle, manifest, task, endorsement, and waybills
            /// and shipments where ids are present. All of them are wrapped under event source
            /// "MC". branchCode ends as the last row's Branch_Code. No rows or any exception return
            /// null with branchCode "".
            /// </summary>
            public BusinessLayer.BusinessObjects.MobileEvents GetEOTDebriefMobileEvent(out string branchCode)
            {
                DataSet ds = new DataSet();
                CollectionDetail colectionD = new CollectionDetail();
                string source = "MC";
                string manifestId = string.Empty;
                string taskId = string.Empty;
                string parcelId = string.Empty;
                string waybillId = string.Empty;
                string taskProfile = string.Empty;
                string shipmentId = string.Empty;
                int eventTypeId = 0;
                string eventCode = string.Empty;
                string endorsementId = string.Empty;
                string feedbackid = string.Empty;
                DataSet dsWaybill = new DataSet();
                DataSet dsParcel = new DataSet();
                DataSet dsPODTemplate = new DataSet();
                DataSet dsEnd = new DataSet();
                DataSet dsShipment = new DataSet();
                DataSet dsEODParcel = new DataSet();
                DataSet dsEOTPOCPOD = new DataSet();

                // One ManifestDao serves all endorsement, waybill, parcel and shipment lookups for
                // every row.
                ManifestDao manDAO = new ManifestDao();
                branchCode = string.Empty;
                try
                {
                    BusinessLayer.BusinessObjects.EventDetail obj = new EventDetail();
                    List<EventDetail> lst = new List<EventDetail>();
                    ds = Db.GetDataSet("GetMobileEventDebrief");
                    // Checked up front so that a missing table or zero rows returns null rather
                    // than throwing.
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            obj = new EventDetail();
                            DataRow dr = ds.Tables[0].Rows[i];
                            obj.Event_ID = dr["Event_Id"].ToString();
                            obj.Event_Type = dr["Event_Type"].ToString();
                            obj.Event_Code = dr["Event_Code"].ToString();
                            obj.Event_Description = dr["Event_Description"].ToString();
                            obj.Event_DateTime = dr["Event_DateTime"].ToString();
                            obj.Branch_Code = dr["Branch_Code"].ToString();
                            obj.Route_Code = dr["Route_Code"].ToString();
                            // Overwritten on every row, so with rows from several branches the
                            // caller sees only the last one.
                            branchCode = dr["Branch_Code"].ToString();
                            Drivers driver = new Drivers();
                            driver.Driver_Code = dr["Driver_Code"].ToString();
                            obj.Driver = driver;
                            Vehicles vehicle = new Vehicles();
                            // The vehicle code is always sent empty; the row's vehicle is never
                            // read.
                            vehicle.Vehicle_Code = string.Empty;
                            obj.Vehicle = vehicle;
                            taskProfile = dr["Task_Profile"].ToString();
                            // An empty or non-integer Event_Type_Id throws here and discards the
                            // whole batch.
                            eventTypeId = Convert.ToInt32(dr["Event_Type_Id"].ToString());
                            eventCode = dr["Event_Code"].ToString();
                            manifestId = dr["Manifest_Id"].ToString();
                            taskId = dr["Task_Id"].ToString();
                            endorsementId = dr["Endorsement_Id"].ToString();
                            feedbackid = dr["Customer_Feedback_Id"].ToString();
                            shipmentId = dr["Shipment_Id"].ToString();
                            waybillId = dr["Waybill_Id"].ToString();
                            parcelId = dr["Parcel_Id"].ToString();
                            Manifests man = new Manifests();
                            man.Manifest_Reference = dr["Manifest_Ref"].ToString();
                            man.ManifestDateTime = dr["Manifest_Date"].ToString();
                            man.Manifest_Status = string.Empty;
                            man.Assigned_DateTime = string.Empty;
                            man.Departure_DateTime = string.Empty;
                            // The manifest totals are fixed at "0", except Total_Volume, which
                            // comes from the row.
                            man.Total_Bags = "0";
                            man.Total_Waybills = "0";
                            man.Total_Parcels = "0";
                            man.Total_Mass = "0";
                            man.Total_Volume = dr["Total_Volume"].ToString();
                            obj.Manifest = man;
                            Tasks task = new Tasks();
                            task.Task_ID = dr["Task_Id"].ToString();
                            task.Line_Number = dr["Line_Number"].ToString();
                            task.Direct_Delivery = dr["Direct_Delivery"].ToString();
                            task.Delivery_Manifest_Number = dr["Delivery_Manifest_Number"].ToString();
                            obj.Task = task;
                            // A single Endorsement is filled for each event. If several
                            // endorsement rows come back, each overwrites the last, so the final
                            // row's values are sent. With no rows, an empty Endorsement is sent.
                            Endorsement end = new Endorsement();
                            
                            // Reset for each event, so a POD-HO event whose type is not 152 sees a
                            // DataSet with no tables and sends an empty endorsement, not the
                            // previous event's.
                            dsEnd = new DataSet();
                            // Events other than POD-HO look up endorsements with type 216 for
                            // event types 161, 163 and 164. Every other type tries type 11 first.
                            if ((eventCode != "POD-HO"))
                            {
                                switch (eventTypeId)
                                {
                                    case 161:
                                    case 163:
                                    case 164:
                                        dsEnd = manDAO.GetEndorsementByTaskId(parcelId, taskId, 216);
                                        break;
                                    default:
                                        dsEnd = manDAO.GetEndorsementByTaskId(parcelId, taskId, 11);
                                        // Falls back to type 216 only when the type 11 lookup
                                        // returns a table with zero rows. A result with no tables
                                        // is left as is.
                                        if (dsEnd.Tables.Count > 0)
                                        {
                                            if (dsEnd.Tables[0].Rows.Count == 0)
                                                dsEnd = manDAO.GetEndorsementByTaskId(parcelId, taskId, 216);
                                        }
                                        break;
                                }
                                    
                            }
                            else
                            {
                                if (eventCode == "POD-HO")
                                {
                                    // For POD-HO, only event type 152 gets an endorsement lookup,
                                    // and it passes the event's own type.
                                    if (eventTypeId == 152)
                                    {
                                        dsEnd = manDAO.GetEndorsementByTaskId(parcelId, taskId, eventTypeId);
                                    }
                                }
                            }

                            if (dsEnd.Tables.Count > 0)
                            {
                                for (int p = 0; p < dsEnd.Tables[0].Rows.Count; p++)
                                {
                                    DataRow drEnd = dsEnd.Tables[0].Rows[p];

                                    end.Endorsement_ID = drEnd["Endorsement_ID"].ToString();
                                    end.Image_Type = drEnd["Image_Type"].ToString();
                                    // Image data is never loaded, so every endorsement is sent
                                    // without an image.
                                    end.Image_Data = null;
                                    end.Endorsement_Comment = drEnd["Endorsement_Comment"].ToString();
                                    end.Endorsement_Reference = drEnd["Endorsement_Reference"].ToString();
                                    end.Failure_Reason_Code = drEnd["Failure_Reason_Code"].ToString();
                                    end.Failure_Reason = drEnd["Failure_Reason"].ToString();
                                    // CR-LF pairs are removed with no space in their place, so
                                    // "Line1\r\nLine2" becomes "Line1Line2"; a lone "\n" stays.
                                    end.Failure_Description = drEnd["Failure_Description"].ToString().Replace("\r\n", "");

                                }
                            }
                            obj.Endorsement = end;
                            // The waybill list is attached only when the event has a Waybill_Id;
                            // otherwise obj.Waybill is left as the EventDetail leaves it.
                            if (!string.IsNullOrEmpty(waybillId))
                            {
                                
                                List<Waybills> wayLst = new List<Waybills>();
                                dsWaybill = manDAO.GetWaybillById(waybillId);
                                if (dsWaybill.Tables.Count > 0)
                                {

                                    for (int j = 0; j < dsWaybill.Tables[0].Rows.Count; j++)
                                    {
                                        Waybills wayOBJ = new Waybills();
                                        DataRow drway = dsWaybill.Tables[0].Rows[j];
                                        wayOBJ.Waybill_Number = drway["Waybill_Number"].ToString();
                                        wayOBJ.Waybill_Date = drway["Waybill_Date"].ToString();
                                        wayOBJ.Waybill_Status = drway["Waybill_Status"].ToString();
                                        wayOBJ.Service_Type = drway["Service_Type"].ToString();
                                        wayOBJ.Shipper_Reference = drway["Shipper_Reference"].ToString();
                                        wayOBJ.Cost_Centre = drway["Cost_Centre"].ToString();
                                        wayOBJ.Identity_Number = drway["Identity_Number"].ToString();
                                        wayOBJ.Total_Bags = drway["Total_Bags"].ToString();
                                        wayOBJ.Total_Waybills = drway["Total_Waybills"].ToString();
                                        wayOBJ.Total_Parcels = drway["Total_Parcels"].ToString();
                                        wayOBJ.Total_Mass = drway["Total_Mass"].ToString();
                                        wayOBJ.Total_Volume = drway["Total_Volume"].ToString();
                                        wayOBJ.Consignor_Site_Code = drway["Consignor_Site_Code"].ToString();
                                        wayOBJ.Consignor_Name = drway["Consignor_Name"].ToString();
                                        wayOBJ.Consignor_Building = drway["Consignor_Building"].ToString();
                                        wayOBJ.Consignor_Street = drway["Consignor_Street"].ToString();
                                        wayOBJ.Consignor_Suburb = drway["Consignor_Suburb"].ToString();
                                        wayOBJ.Consignor_City = drway["Consignor_City"].ToString();
                                        wayOBJ.Consignor_Post_Code = drway["Consignor_Post_Code"].ToString();
                                        wayOBJ.Consignor_Contact_Name = drway["Consignor_Contact"].ToString();
                                        wayOBJ.Consignor_Contact_Telephone_Number = drway["Consignor_Tel"].ToString();
                                        wayOBJ.Consignor_Contact_Cell_Number = drway["Consignor_Cell"].ToString();
                                        wayOBJ.Sending_Instructions = drway["Sending_Instructions"].ToString();
                                        wayOBJ.Collection_Amount_Required = drway["Collection_Amount_Required"].ToString();
                                        wayOBJ.Expected_Collection_Amount = drway["Expected_Collection_Amount"].ToString();
                                        wayOBJ.Actual_Collection_Amount = drway["Actual_Collection_Amount"].ToString();
                                        wayOBJ.Consignee_Site_Code = drway["Consignee_Site_Code"].ToString();
                                        wayOBJ.Consignee_Name = drway["Consignee_Name"].ToString();
                                        wayOBJ.Consignee_Building = drway["Consignee_Building"].ToString();
                                        wayOBJ.Consignee_Street = drway["Consignee_Street"].ToString();
                                        wayOBJ.Consignee_Suburb = drway["Consignee_Suburb"].ToString();
                                        wayOBJ.Consignee_City = drway["Consignee_City"].ToString();
                                        wayOBJ.Consignee_Post_Code = drway["Consignee_Post_Code"].ToString();
                                        wayOBJ.Consignee_Contact_Name = drway["Consignee_Contact_Name"].ToString();
                                        wayOBJ.Consignee_Contact_Telephone_Number = drway["Consignee_Tel"].ToString();
                                        wayOBJ.Consignee_Contact_Cell_Number = drway["Consignee_Cell"].ToString();
                                        wayOBJ.Receiving_Instructions = drway["Receiving_Instructions"].ToString();
                                        wayOBJ.Delivery_Amount_Required = drway["Collection_Amount_Required"].ToString();
                                        wayOBJ.Expected_Delivery_Amount = drway["Expected_Collection_Amount"].ToString();
                                        wayOBJ.Actual_Delivery_Amount = drway["Actual_Delivery_Amount"].ToString();

                                        // Re-read from the result row, and the parcel lookups
                                        // below use this value.
                                        waybillId = drway["Waybill_Id"].ToString();
                                        PODPOCDetails podpoc = new PODPOCDetails();
                                        // Reset for each waybill so it never keeps the previous
                                        // waybill's parcels. For POD-HO it stays empty, so those
                                        // waybills carry no parcels.
                                        dsParcel = new DataSet();
                                        wayOBJ.POD_POC_Details = podpoc;
                                        List<Parcels> parcel = new List<Parcels>();
                                        // Parcels for events other than POD-HO are chosen as
                                        // follows. A task profile gets shipment parcels by waybill
                                        // id. No profile and no parcel id gets cancelled parcels
                                        // for type 161 and all the waybill's parcels for other
                                        // types. A parcel id gets that one parcel, but only for
                                        // types 161, 163 and 164. Other types get none.
                                        if ((eventCode != "POD-HO"))
                                        {
                                            if (!string.IsNullOrEmpty(taskProfile))
                                            {
                                                dsParcel = manDAO.GetShipmentParcelById(waybillId);
                                            }
                                            else if (string.IsNullOrEmpty(parcelId))
                                            {
                                                if (eventTypeId == 161) //cancelled waybill
                                                {
                                                    dsParcel = manDAO.GetCancelledParcelByWaybillId(waybillId);
                                                }
                                                else
                                                {
                                                    dsParcel = manDAO.GetParcelByWaybillId(waybillId);
                                                }
                                            }
                                            else
                                            {
                                                switch (eventTypeId)
                                                {
                                                    case 161:
                                                    case 163:
                                                    case 164:
                                                        dsParcel = manDAO.GetParcelById(parcelId);
                                                        break;
                                                }
                                            }
                                        }
                                        if (dsParcel.Tables.Count > 0)
                                        {
                                            for (int k = 0; k < dsParcel.Tables[0].Rows.Count; k++)
                                            {
                                                Parcels parcelOBJ = new Parcels();
                                                DataRow drPar = dsParcel.Tables[0].Rows[k];
                                                parcelOBJ.Parcel_Number = drPar["Parcel_Number"].ToString();
                                                parcelOBJ.Parcel_Mass = drPar["Parcel_Mass"].ToString();
                                                parcelOBJ.Parcel_Length = drPar["Parcel_Length"].ToString();
                                                parcelOBJ.Parcel_Width = drPar["Parcel_Width"].ToString();
                                                parcelOBJ.Parcel_Height = drPar["Parcel_Height"].ToString();
                                                parcelOBJ.Parcel_Status = drPar["Parcel_Status"].ToString();

                                                // Each parcel gets its own empty PODPOCDetails, just
                                                // as the waybill got one above; no POD/POC data is
                                                // filled in here.
                                                PODPOCDetails podpocDetailsOBJ = new PODPOCDetails();
                                                parcelOBJ.POD_POC_Details = podpocDetailsOBJ;

                                                parcel.Add(parcelOBJ);

                                            }

                                        }
                                        wayOBJ.Parcel = parcel;
                                        wayLst.Add(wayOBJ);
                                    }
                                }
                                obj.Waybill = wayLst;
                            }
                            // The shipment list is attached only when the event has a Shipment_Id.
                            if (!string.IsNullOrEmpty(shipmentId))
                            {
                                List<Shipments> shipLst = new List<Shipments>();
                                // Shipments come from one of four places. POD-HO events, or a
                                // profile of "BAG" in any case, are looked up by shipment id.
                                // DEL-RET and COL-HO events each use their own lookup by task. All
                                // others use the general lookup by task.
                                if ((eventCode == "POD-HO")|| ((taskProfile.ToUpper() == "BAG")))
                                {
                                    dsShipment = manDAO.GetEOTShipmentById(shipmentId);
                                  
                                }
                                else if (eventCode == "DEL-RET")
                                {
                                    dsShipment = manDAO.GetEOTShipmenTDELRETById(taskId);
                                }
                                else if (eventCode == "COL-HO")
                                {
                                    dsShipment = manDAO.GetEOTCOLLShipmentByTaskId(taskId);
                                }
                                else
                                {
                                    dsShipment = manDAO.GetEOTShipmentByTaskId(taskId);
                                }

                                // A DataSet with no tables gives an empty shipment list rather
                                // than an error.
                                if (dsShipment.Tables.Count > 0)
                                {
                                    for (int s = 0; s < dsShipment.Tables[0].Rows.Count; s++)
                                    {
                                        Shipments shipOBJ = new Shipments();
                                        DataRow drShip = dsShipment.Tables[0].Rows[s];

                                        shipOBJ.Shipment_Level = drShip["Shipment_Level"].ToString();
                                        shipOBJ.Shipment_Type = drShip["Shipment_Type"].ToString();
                                        shipOBJ.Shipment_Reference = drShip["Shipment_Reference"].ToString();
                                        shipOBJ.Parent_Shipment_Type = drShip["ParentShmtType"].ToString();
                                        shipOBJ.Parent_Shipment_Reference = drShip["ParentShmtRef"].ToString();

                                        PODPOCDetails podpocOBJ = new PODPOCDetails();                                        
                                        shipOBJ.POD_POC_Details = podpocOBJ;                                                                               
                                        shipLst.Add(shipOBJ);
                                    }
                                }
                                obj.Shipment =  shipLst;   
                            }
                            lst.Add(obj);                            
                        }
                        // The full chain is MobileEvents, then Requests, then EventDataSet, then
                        // Events holding every EventDetail under the one source "MC".
                        Events evt = new Events();
                        evt.Event_Source = source;
                        evt.EventDetail = lst;
                        EventDataSet ed = new EventDataSet();
                        ed.Events = evt;
                        Requests req = new Requests();
                        req.eventDataSet = ed;
                        MobileEvents mobileEvent = new MobileEvents();
                        mobileEvent.request = req;                       

                        return mobileEvent;
                    }
                    else
                    {
                        // A result with no table or no rows is reported as null, the same as a
                        // failure, so callers cannot tell nothing-to-send from an error.
                        branchCode = string.Empty;
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    branchCode = string.Empty;
                    Db.LogError("getEOTDebriefMobileManifest", "", "", ex.Message, "", "EOT Debrief is failed", "Exception", "", ex.StackTrace);

                    return null;

                }
            }

            /// <summary>
            /// Returns one SOTEvent per row of "GetSOTEventDebrief", with manifest number, event
            /// fields and branch. branchCode is the last row's Branch_Code. No rows, or any
            /// exception, return null with branchCode "".
            /// </summary>
            public List<SOTEvent> GetSOTDebriefEvent(out string branchCode)
            {
                DataSet ds = new DataSet();
                branchCode = string.Empty;
                try
                {
                     LANRITOR.BusinessLayer.BusinessObjects.SOTEvent obj = new SOTEvent();
                     List<SOTEvent> lst = new List<SOTEvent>();
                    ds = Db.GetDataSet("GetSOTEventDebrief");
                    if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                        {
                            obj = new SOTEvent();
                            DataRow dr = ds.Tables[0].Rows[i];
                            obj.ManifestNumber = dr["ManifestNumber"].ToString();
                            obj.EventId = dr["Event_Id"].ToString();
                            obj.EventType = dr["Event_Type"].ToString();
                            obj.EventCode = dr["Event_Code"].ToString();
                            obj.EventDescription = dr["Event_Description"].ToString();
                            obj.EventDateTime = dr["Event_DateTime"].ToString();
                            obj.BranchCode = dr["Branch_Code"].ToString();
                            // Overwritten on every row, so only the final row's branch reaches the
                            // caller.
                            branchCode = dr["Branch_Code"].ToString();
                            lst.Add(obj);
                        }
                        return lst;
                    }
                    else
                    {
                        branchCode = string.Empty;
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    branchCode = string.Empty;
                    Db.LogError("getSOTDebrief Manifest", "", "", ex.Message, "", "SOT Debrief is failed", "Exception", "", ex.StackTrace);

                    return null;

                }
            }

            /// <summary>
            /// Reads the DelDebriefWaitTime setting as an integer. A blank or DBNull value gives 0.
            /// Text like "15" gives 15. Text like "15.5", a null result or any other failure is
            /// caught and also gives 0, so 0 stands for both unset and unreadable.
            /// </summary>
            public int GetDelDebriefWaitingTime()
            {
                try
                {
                    object obj = Db.GetScalar("select parameter_value from Configuration where Parameter_Name='DelDebriefWaitTime'");
                    if (!string.IsNullOrEmpty(obj.ToString().Trim())) return Convert.ToInt32(obj);
                    return 0;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }

            /// <summary>
            /// Same rules for the PODWaitTime setting: blank, unreadable or failing all give 0, and
            /// "20" gives 20.
            /// </summary>
            public int GetPODWaitingTime()
            {
                try
                {
                    object obj = Db.GetScalar("select parameter_value from Configuration where Parameter_Name='PODWaitTime'");
                    if (!string.IsNullOrEmpty(obj.ToString().Trim())) return Convert.ToInt32(obj);
                    return 0;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }

            /// <summary>
            /// Same rules for the COLLDebriefWaitTime setting: blank, unreadable or failing all
            /// give 0.
            /// </summary>
            public int GetCollDebriefWaitingTime()
            {
                try
                {
                    object obj = Db.GetScalar("select parameter_value from Configuration where Parameter_Name='COLLDebriefWaitTime'");
                    if (!string.IsNullOrEmpty(obj.ToString().Trim())) return Convert.ToInt32(obj);
                    return 0;

                }
                catch (Exception ex)
                {
                    return 0;
                }
            }


            /// <summary>
            /// Database errors are logged by Db.Update and not passed on, so callers cannot tell
            /// whether the events were updated.
            /// </summary>
            public void UpdateEventByParcelNumber(string parcelNumber)
            {
                // The parcel number goes as a named @ParcelNumber parameter to
                // "UpdateEventByParcelNumber". Any exception raised here is discarded as well, so
                // the method returns normally in every case.
                try
                {
                    SqlParameter[] param = new SqlParameter[1];
                    param[0] = new SqlParameter("@ParcelNumber", parcelNumber);
                    Db.Update("UpdateEventByParcelNumber", param);
                }
                catch (Exception ex)
                { }
            }
    }
}
