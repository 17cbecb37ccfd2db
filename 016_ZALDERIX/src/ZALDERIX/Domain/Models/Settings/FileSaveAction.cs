namespace ZALDERIX.Domain.Models.Settings
{
    /// <summary>What happens after a report is saved as a file.</summary>
    public enum FileSaveAction
    {
        OpenFile,
        OpenFolder,
        Nothing
    }
}
