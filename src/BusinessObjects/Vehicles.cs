/*
 * Holds a single vehicle code as a string, nothing else.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Vehicles
    {
        public string Vehicle_Code { get; set; }
    }
}
