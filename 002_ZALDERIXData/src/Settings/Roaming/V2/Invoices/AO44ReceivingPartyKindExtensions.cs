/*
 * Maps the V1 ReceivingParty onto the V2 AO44ReceivingPartyKind by matching Government and
 * Private.
 */
using ReceivingPartyV1 = ZALDERIX.Data.Settings.Roaming.V1.UserInformation.ReceivingParty;

namespace ZALDERIX.Data.Settings.Roaming.V2.Invoices;

public static class AO44ReceivingPartyKindExtensions
{
    public static AO44ReceivingPartyKind UpgradeFromV1(
        this ReceivingPartyV1 receivingParty)
    {
        // Any other value, such as a number cast to the enum, throws NotImplementedException.
        return receivingParty switch
        {
            ReceivingPartyV1.Government =>
                AO44ReceivingPartyKind.Government,
            ReceivingPartyV1.Private =>
                AO44ReceivingPartyKind.Private,
            _ =>
                throw new System.NotImplementedException()
        };
    }
}
