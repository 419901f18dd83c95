/*
 * Carries one parcel of an ad hoc collection. It is tied to its collection by the WaybillBarcode
 * string rather than by an object reference.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class AdhocParcel
    {
        /// <summary>
        /// Ten positional strings, and length, width and height sit side by side, so a caller's
        /// order must match exactly. Quantity, weight and volume are text, so no units or numeric
        /// checks apply here.
        /// </summary>
        public AdhocParcel(string waybillBarcode, string parcelNumber, string quantity, string length, string width, string height, string description, string weight, string volume, string reference)
        {
            WaybillBarcode = waybillBarcode;
            ParcelNumber = parcelNumber;
            Quantity = quantity;
            Length = length;
            Width = width;
            Height = height;
            Description = description;
            Weight = weight;
            Volume = volume;
            Reference = reference;
        }

        public string WaybillBarcode { get; set; }
        public string ParcelNumber { get; set; }
        public string Quantity { get; set; }
        public string Length { get; set; }
        public string Width { get; set; }
        public string Height { get; set; }
        public string Description { get; set; }
        public string Weight { get; set; }
        public string Volume { get; set; }
        public string Reference { get; set; }
    }
}
