/*
 * Describes a shipment in event form by level, type and reference, plus the type and reference of
 * its parent, all as strings. POD_POC_Details starts null.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Shipments
    {
        public string Shipment_Level { get; set; }
        public string Shipment_Type { get; set; }
        public string Shipment_Reference { get; set; }
        public string Parent_Shipment_Type { get; set; }
        public string Parent_Shipment_Reference { get; set; }
        public PODPOCDetails POD_POC_Details { get; set; }
    }
}
