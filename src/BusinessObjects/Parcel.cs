/*
 * Holds a parcel row tied to its waybill by WaybillId. ParcelStatusId and CompanyId read zero
 * unless set, as in the example.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Parcel
    {
        public string ParcelId { get; set; }
        public string Barcode { get; set; }
        public string Description { get; set; }
        public int ParcelStatusId { get; set; }
        public string WaybillId { get; set; }
        public int CompanyId { get; set; }
    }
}
