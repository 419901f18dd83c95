/*
 * Carries an endorsement's id, comment, reference and failure reason fields, along with an image
 * stored as raw bytes.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Endorsement
    {
        public string Endorsement_ID { get; set; }
        public string Image_Type { get; set; }
        /// <summary>
        /// The array is held by reference, and Image_Type describes it as a string.
        /// </summary>
        public byte[] Image_Data { get; set; }
        public string Endorsement_Comment { get; set; }
        public string Endorsement_Reference { get; set; }
        public string Failure_Reason_Code { get; set; }
        public string Failure_Reason { get; set; }
        public string Failure_Description { get; set; }
    }
}
