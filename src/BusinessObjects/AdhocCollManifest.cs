/*
 * Groups one manifest with its vehicle, its driver and a list of ad hoc collections, and every one
 * stays settable after construction.
 */
using System.Collections.Generic;

namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class AdhocCollManifest
    {
        /// <summary>
        /// Stores the four references as given, with no check or copy, so a null list stays null
        /// and later changes to the passed list show through Collections.
        /// </summary>
        public AdhocCollManifest(CollectionManifest manifest, Vehiclecoll vehicle, Drivercoll driver, IList<AdhocCollection> collections)
        {
            Manifest = manifest;
            Vehicle = vehicle;
            Driver = driver;
            Collections = collections;
        }

        public CollectionManifest Manifest { get; set; }
        public Vehiclecoll Vehicle { get; set; }
        public Drivercoll Driver { get; set; }
        public IList<AdhocCollection> Collections { get; set; }
    }
}
