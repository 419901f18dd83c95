/*
 * Describes one parcel as five strings. NumberOfItems is also text.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class ParcelDetail
    {
        /// <summary>
        /// The only constructor assigns each argument to the property of the same name. An instance
        /// therefore cannot be built without passing all five, though each property stays settable
        /// afterwards.
        /// </summary>
        public ParcelDetail(string parcelNumber, string barcode, string description, string parcelStatus, string numberOfItems)
        {
            ParcelNumber = parcelNumber;
            Barcode = barcode;
            Description = description;
            ParcelStatus = parcelStatus;
            NumberOfItems = numberOfItems;
        }

        public string ParcelNumber { get; set; }
        public string Barcode { get; set; }
        public string Description { get; set; }
        public string ParcelStatus { get; set; }
        public string NumberOfItems { get; set; }
    }
}
