/*
 * The outermost wrapper: request.esWaybills leads to the waybill and item lists.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects.EditWaybill
{
    public class WayBillRequests
    {
        public Request request { get; set; }
    }
}
