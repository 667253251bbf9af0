namespace Milarex.AccountServices
{
    /// <summary>
    /// Defines the possible types of callbacks the service can raise.
    /// </summary>
    public enum ServiceCallbackEventType
    {
        /// <summary>
        /// Indicates that a particular license server has become available or is disconnected.
        /// </summary>
        ServerAvailabilityChanged = 1,
        LicenseSourcesUpdated = 2,
        BorrowedLicensesUpdated = 3,
        SavedSelectionsChanged = 4,
        CurrentTransientLicensesUpdated = 5,
        LicenseSessionUpdated = 6,
        LicenseSessionRenewFailed = 7,
        LicenseSessionSuspended = 8,
        LicenseSessionResumed = 9,
        LicenseSessionExpired = 10,
        LicenseSessionInvalid = 11,
        EntitlementsUpdated = 12,
        SessionFaulted = 13,

        /// <summary>
        /// Sent to a target from another target which requests a notification is performed if possible. This is for
        /// software developed by Milarex, so that other Milarex software can send requests to inform you of a change.
        /// </summary>
        SendNotificationToTarget = 14,
        /// <summary>
        /// Revocation takes the next free number, 15, instead of sitting beside the other session
        /// members, so every existing member keeps its value. Numbering begins at 1, so a default
        /// zero value matches no member and should be treated as an unknown event.
        /// </summary>
        LicenseSessionRevoked = 15,
    }
}
