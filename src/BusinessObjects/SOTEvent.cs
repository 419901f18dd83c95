/*
 * Records one event against a manifest number. Every field, EventDateTime included, is a string
 * with no format enforced here.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class SOTEvent
    {
        public string ManifestNumber { get; set; }
        public string EventId { get; set; }
        public string EventType { get; set; }
        public string EventCode { get; set; }
        public string EventDescription { get; set; }
        public string EventDateTime { get; set; }
        public string BranchCode { get; set; }
    }
}
