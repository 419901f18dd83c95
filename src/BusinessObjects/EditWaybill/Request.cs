/*
 * Wraps the EsWaybills payload one level inside WayBillRequests.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects.EditWaybill
{
    public class Request
    {
        public EsWaybills esWaybills { get; set; }
    }
}
