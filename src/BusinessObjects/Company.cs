/*
 * Holds one company's settings as flat properties: identity and server details, switches for
 * waybill, barcode, endorsement, allocation and display behaviour, and a few numeric limits. There
 * is no constructor, so booleans start false, ints zero and strings null until set, and every
 * switch is therefore off by default.
 */
namespace LANRITOR.BusinessLayer.BusinessObjects
{
    public class Company
    {
        public int CompanyId { get; set; }
        public string Name { get; set; }
        public string LanritorServer { get; set; }
        public string WebserviceURL { get; set; }
        public int SoftwareVersionId { get; set; }
        public string BrandImageLocation { get; set; }
        public string CompanyCode { get; set; }
        /// <summary>
        /// The single and multiple flags are independent, so both must be set for the rule to cover
        /// every waybill. ServiceType has a pair with the same names, and nothing here decides
        /// which one wins.
        /// </summary>
        public bool WaybillIsFirstParcelSingle { get; set; }
        public bool WaybillIsFirstParcelMultiple { get; set; }
        public bool EndorsementRequiresPassword { get; set; }
        public string MobileTaskListSQL { get; set; }
        public string BarcodeValidationWaybill { get; set; }
        public string BarcodeValidationParcel { get; set; }
        public bool PaymentDiscrepancyRequiresEndorsement { get; set; }
        public bool PostalCodeValidationRequired { get; set; }
        /// <summary>
        /// A plain int, so an unset limit reads as zero.
        /// </summary>
        public int PostalCodeSearchLimit { get; set; }
        public bool BarcodeGenerationAllowed { get; set; }
        public int DefaultParcelsPerWaybill { get; set; }
        public bool IncorrectScanRequiresEndorsement { get; set; }
        public bool ShowSpecialInstructions { get; set; }
        public bool AcceptNotificationsOnReceival { get; set; }
        public bool ReallocateTaskBeforeConfirm { get; set; }
        public bool ReallocateTaskAfterScanIn { get; set; }
        /// <summary>
        /// ShowDisclaimer and Disclaimer are separate, so the flag can be true while the text is
        /// still null.
        /// </summary>
        public bool ShowDisclaimer { get; set; }
        public string Disclaimer { get; set; }
        /// <summary>
        /// The front and end trims are independent ints, and both read zero when unset.
        /// </summary>
        public int TrimBarcodeFront { get; set; }
        public int TrimBarcodeEnd { get; set; }
        public bool EnableOneTouchDialler { get; set; }
        public bool CompleteChecklistOnLogin { get; set; }
        public bool UseAccountMasterForAdhocCollectins { get; set; }
        public bool ManagePreloadsOnMobileServer { get; set; }
        public bool PreloadWaybillsAndParcels { get; set; }
        public bool DisplayPreloadMessage { get; set; }
        public bool DisplayLoadMessage { get; set; }
        public string DisplayNameForCollectionAcceptance { get; set; }
        public string DisplayNameForDeliveryAcceptance { get; set; }
        public bool AllowRangeScan { get; set; }
        public string TermsAndConditions { get; set; }
        public bool DisplaySurveyAndServiceRequest { get; set; }
        public bool ReturnToMainMenuOnCompletion { get; set; }
        public bool AssistantAllocationByDriver { get; set; }
        /// <summary>
        /// The type carries no unit, and the value reads zero when unset.
        /// </summary>
        public int ResetAssistantAllocationTime { get; set; }
        public bool AutoAllocateCollToAssistant { get; set; }
        public bool AutoAllocateDelToAssistant { get; set; }
        public bool NotifyAssistantNewDel { get; set; }
        public bool NotifyAssistantNewColl { get; set; }
        public bool DownloadBranchAssistantsOnly { get; set; }
        public bool RemoveCollTaskAfterAlloc { get; set; }
        public bool RemoveDelTaskAfterAlloc { get; set; }
    }
}
