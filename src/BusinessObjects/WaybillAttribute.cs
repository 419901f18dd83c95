/*
 * Links a waybill ID and a parcel ID to unit type and unit attribute type strings.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class WaybillAttribute
    {
        public string WaybillId { get; set; }
        public string ParcelId { get; set; }
        public string WaybillUnitType { get; set; }
        public string WaybillUnitAttributeType { get; set; }
    }
}
