/*
 * Wraps one Events object, which is reached through Requests.eventDataSet.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class EventDataSet
    {
        public Events Events { get; set; }
    }
}
