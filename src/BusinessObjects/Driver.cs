/*
 * Pairs a numeric driver profile id with a name and a description. The id is zero and the strings
 * are null until set.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Driver
    {
        public int DriverProfileId { get; set; }
        public string DriverName { get; set; }
        public string Description { get; set; }
    }
}
