namespace Milarex.AccountServices
{
    /// <summary>
    /// What HeartbeatLicenseCheck found of a licence session: whether it may go on running, and
    /// if not, how it stopped.
    /// </summary>
    public enum MilarexAccountLicenseEndReason
    {
        /// <summary>
        /// The session has not ended and may go on running.
        /// </summary>
        None,

        /// <summary>
        /// The licence could not be renewed.
        /// </summary>
        RenewFailed,

        /// <summary>
        /// The licence session is suspended.
        /// </summary>
        Suspended,

        /// <summary>
        /// The licence has expired.
        /// </summary>
        Expired,

        /// <summary>
        /// The licence is not valid.
        /// </summary>
        Invalid,

        /// <summary>
        /// The licence has been revoked.
        /// </summary>
        Revoked,
    }
}
