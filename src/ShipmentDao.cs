/*
 * Writes shipments and shipment addresses through stored procedures, and checks whether a shipment
 * id exists. Each insert builds a new SqlParameter array from the business object's properties and
 * hands it to Db, which opens and closes its own connection per call. The address insert reads
 * back a scalar, while the shipment insert reports success as a flag. Database errors in the
 * inserts are logged inside Db and come back as fallback values, so callers must check return
 * values rather than catch exceptions. IsValidShipment uses GetScalar(string), which has no catch,
 * so its database errors reach the caller.
 */
using System;
using System.Security.Cryptography;
using LANRITOR.BusinessLayer.BusinessObjects;
using System.Data.SqlClient;

namespace LANRITOR.DataLayer.DataObjects
{
    /// <summary>
    /// Holds no fields, so one instance can serve any number of calls.
    /// </summary>
    public class ShipmentDao
    {
        #region Shipment Address

        // The DB does not generate the ID anymore; the shipment address id is supplied by the caller
        public string InsertShipmentAddress(ShipmentAddress shmtAddr)
        {
            // The result is the text of whatever the InsertShipmentAddress procedure returns in
            // its first column of its first row, because Db.Insert with isScalar set runs
            // ExecuteScalar.
            try
            {
                // A new array on every call matters because a SqlParameter can sit in only one
                // command's parameter collection at a time.
                SqlParameter[] sqlParameters = { 
                                           new SqlParameter("@ShipmentAddressId", shmtAddr.ShipmentAddressId),
                                           new SqlParameter("@AddressTypeId", shmtAddr.AddressTypeId),     
                                           new SqlParameter("@SiteCode", shmtAddr.SiteCode),   
                                           new SqlParameter("Name", shmtAddr.Name),  
                                           new SqlParameter("@Address1", shmtAddr.Address1),       
                                           new SqlParameter("@Address2", shmtAddr.Address2),     
                                           new SqlParameter("@Address3", shmtAddr.Address3),  
                                           new SqlParameter("@Address4", shmtAddr.Address4),
                                           new SqlParameter("@Suburb", shmtAddr.Suburb),       
                                           new SqlParameter("@City", shmtAddr.City),     
                                           new SqlParameter("@Province", shmtAddr.Province),     
                                           new SqlParameter("@Country", shmtAddr.Country),     
                                           new SqlParameter("@PostalCode", shmtAddr.PostalCode),       
                                           new SqlParameter("@Longitude", shmtAddr.Longitude),     
                                           new SqlParameter("@Latitude", shmtAddr.Latitude),     
                                           new SqlParameter("@ContactName", shmtAddr.ContactName),                           
                                           new SqlParameter("@ContactTel", shmtAddr.ContactTelephone),
                                           new SqlParameter("@ContactMob", shmtAddr.ContactMobile),
                                           new SqlParameter("@Email", shmtAddr.EMailAddress),
                                           new SqlParameter("@AltContactNo", shmtAddr.AlternateContactNumber),    
                                           new SqlParameter("@Instruction", shmtAddr.Instructions),       
                                           new SqlParameter("@Status", shmtAddr.StatusId)                               
                                            };
                // Convert.ToString maps a null or DBNull result to "", and a failure logged inside
                // Db returns boxed 0, which becomes "0".
                string res = Convert.ToString(Db.Insert("InsertShipmentAddress", sqlParameters, true));
                return res;
            }
            catch(Exception)
            {
                // Reached when building the parameters throws, for example when shmtAddr is null;
                // errors from the database itself are handled inside Db.
                return string.Empty;
            }

        }



        #endregion

        #region Shipment
        /// <summary>
        /// Returns an object that holds either a bool from Db.Insert or the int 0 from the catch
        /// below, so callers must handle both types.
        /// </summary>
        public object InsertShipment(Shipment shmt)
        {
            try
            {
                SqlParameter[] sqlParameters = { 
                                                   new SqlParameter("@ShipmentId",shmt.ShipmentId),
                                      new SqlParameter("@ShipmentRef", shmt.ShipmentReference),
                                           new SqlParameter("@ShipmentLevel", shmt.ShipmentLevel),  
                                           new SqlParameter("ShipmentBarcode", shmt.ShipmentBarcode), 
                                           new SqlParameter("@ShipmentDate", shmt.ShipmentDate),
                                           new SqlParameter("@TaskId", shmt.TaskId),
                                           new SqlParameter("@ShipmentTypeId", shmt.ShipmentTypeId),  
                                           new SqlParameter("@ParentShipmentId", shmt.ParentShipmentId),                                                
                                     new SqlParameter("@ShmtSenderAddrId", shmt.ShipmentSenderAddressId),
                                      new SqlParameter("@ShmtReceiverAddrId",shmt.ShipmentReceiverAddressId),                                           
                                           new SqlParameter("@UnitOfMeasure", shmt.UnitOfMeasure),                                                            
                                           new SqlParameter("@ExpectedQty", shmt.ExpectedQuantity),
                                           new SqlParameter("@CompanyId", shmt.CompanyId), 
                                     new SqlParameter("@ServiceTypeId", shmt.ServiceTypeId), 
                                      new SqlParameter("@Weight", shmt.Weight),                                                                    
                                           new SqlParameter("@ShmtStatusId", shmt.ShipmentStatusId),  
                                           new SqlParameter("@IsActive", shmt.IsActive),   
                                           new SqlParameter("@IsMasterBag",shmt.IsMasterBag),
                                           new SqlParameter("@ShmtDesc", shmt.ShipmentDescription),                                                     
                                      new SqlParameter("@LineRef", shmt.LineReference),
                                      new SqlParameter("@PickedQty", shmt.PickedQuantity),
                                           new SqlParameter("@LoadedQty", shmt.LoadedQuantity),  
                                     new SqlParameter("@OrderedQty", shmt.OrderedQuantity),              
                                      new SqlParameter("@ShipperRef", shmt.ShipperReference)                              
                                           };

                // True only when ExecuteNonQuery reports more than zero affected rows; zero rows,
                // or a failure that Db logs, both give false.
                return Db.Insert("InsertShipment", sqlParameters);
            }
            catch(Exception)
            {
                // Only failures while reading shmt land here, for example a null shmt, and they
                // give 0 rather than false.
                return 0;
            }
        }

        public bool IsValidShipment(string shipmentId)
        {
            // A null id is searched as an empty string, and each quote is doubled, so O'Neil is
            // sent as 'O''Neil'.
            object o = Db.GetScalar("select Shipment_Id from Shipment where Shipment_Id = '" + (shipmentId ?? string.Empty).Replace("'", "''") + "'");
            
                // ExecuteScalar returns null when no row matches; a match returns its Shipment_Id,
                // which the equality filter keeps non-null.
                if (o != null)
                    return true;
            return false;
        }
        #endregion
    }
}
