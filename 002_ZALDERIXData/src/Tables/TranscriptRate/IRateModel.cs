namespace ZALDERIX.Data.Tables.TranscriptRate
{
    /// <summary>A rate schedule format that a <see cref="TranscriptRate"/> stores as JSON under its kind.</summary>
    public interface IRateModel
    {
    }
}
