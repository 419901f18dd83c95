/*
 * Declares no members. Parcels and Shipments refer to it through POD_POC_Details.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class PODPOCDetails
    {
    }
}
