/*
 * Links a driver code to a manifest reference. Both are strings that start null.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Drivercoll
    {
        public string DriverCode { get; set; }
        public string ManifestReference { get; set; }
    }
}
