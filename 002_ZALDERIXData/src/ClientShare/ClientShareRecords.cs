namespace ZALDERIX.Data.ClientShare
{
    /// <summary>
    /// The result from attempting to write to the client share file.
    /// </summary>
    /// <param name="FirmsWritten">The number of <see cref="Firm"/>s written to the client share.</param>
    /// <param name="ClientsWritten">The number of <see cref="ClientShare.Client"/>s written to the client share.</param>
    public sealed record WriteResult(int FirmsWritten, int ClientsWritten);

    /// <summary>
    /// The result from a successful read from the client share.
    /// </summary>
    /// <param name="FirmsRead">The number of <see cref="Firm"/>s read from the client share.</param>
    /// <param name="ClientsRead">The number of <see cref="ClientShare.Client"/>s read from the client share.</param>
    /// <param name="FirmsLoaded">The number of <see cref="Firm"/> entries added to ZALDERIX. Lower than <see cref="FirmsRead"/> if one or more
    /// of the firms in the client share were duplicates of existing firms.</param>
    /// <param name="ClientsLoaded">The number of <see cref="ClientShare.Client"/> entries added to ZALDERIX. Lower than <see cref="ClientsRead"/> if
    /// one or more of the clients in the client share were duplicates of existing clients.</param>
    public sealed record SuccessfulReadResult(int FirmsRead, int ClientsRead, int FirmsLoaded, int ClientsLoaded);

    /// <summary>
    /// The result from a call to <see cref="ClientShareService.ReadClientExchangeFromStreamIntoDatabase"/>.
    /// </summary>
    /// <param name="FailedResult">If not null, indicates the call failed and contains
    /// a description of the failure. Null if the call was successful. If non-null,
    /// <see cref="SuccessfulResult"/> will be null.</param>
    /// <param name="SuccessfulResult">If not null, indicates the call successfully read from the client
    /// share, and contains information about what was read and loaded. Null if the
    /// call was not successful. If non-null, <see cref="FailedResult"/> will be null.</param>
    public sealed record ReadResult(FailedReadResult? FailedResult, SuccessfulReadResult SuccessfulResult);

    /// <summary>
    /// Represents a firm that's parsed from the client share file or written to the client share
    /// file.
    /// </summary>
    /// <param name="Key">The <see cref="Domain.Firm.Key"/> of the peer firm.</param>
    public sealed record Firm(int Key, string Name, string Address1, string Address2, string City, string State,
        string Zip, string Phone, string Fax, string Email);
}
