/*
 * Names the two billed-to choices: client name and firm name.
 */
namespace ZALDERIX.ReportGen.GrossReceiptsLedger.ViewModels
{
    public enum BilledToName
    {
        ClientName,
        FirmName
    }
}
