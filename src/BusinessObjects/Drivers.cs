/*
 * Holds a single Driver_Code string, which EventDetail uses for an event's driver.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Drivers
    {
        public string Driver_Code { get; set; }
    }
}
