/*
 * The outer wrapper: request.eventDataSet.Events leads to the event list.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class MobileEvents
    {
        public Requests request { get; set; }
    }
}
