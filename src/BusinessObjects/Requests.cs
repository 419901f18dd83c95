/*
 * Holds the eventDataSet one level below MobileEvents.request.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Requests
    {
        public EventDataSet eventDataSet { get; set; }
    }
}
