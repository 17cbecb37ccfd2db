namespace ZALDERIX.Data.Tables
{
    /// <summary>The kind of a saved judge as the Judges table stores it; <see cref="JudgeExtensions"/> maps it to the domain's kind.</summary>
    public enum JudgeKind
    {
        Official,
        Magistrate,
        Other
    }
}
