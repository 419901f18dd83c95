/*
 * Describes one item line of a waybill being edited. It points to its waybill through
 * waybillNumber. Every value is a string, including quantity, weights and dimensions, so none is
 * parsed here.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects.EditWaybill
{
    public class Item
    {
        public string waybillNumber { get; set; }
        public string lineNumber { get; set; }
        public string quantity { get; set; }
        public string productCode { get; set; }
        public string description { get; set; }
        public string totalWeight { get; set; }
        public string length { get; set; }
        public string width { get; set; }
        public string height { get; set; }
        public string volumetricWeight { get; set; }
    }
}
