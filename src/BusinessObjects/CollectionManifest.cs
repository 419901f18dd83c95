/*
 * Holds manifest header fields as strings with no constructor, so each starts null. ManifestDate
 * is text here, unlike the DateTime in Manifest.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class CollectionManifest
    {
        public string ManifestReference { get; set; }
        public string BranchCode { get; set; }
        public string RouteCode { get; set; }
        public string SubcontractorReference { get; set; }
        public string ZoneController { get; set; }
        public string DebriefAtBranchCode { get; set; }
        public string ManifestDate { get; set; }
    }
}
