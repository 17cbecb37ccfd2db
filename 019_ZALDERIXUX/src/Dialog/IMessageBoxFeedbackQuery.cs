/*
 * Declares the text, caption and severity of a message box query, and the response sets for the
 * yes/no/cancel, yes/no and ok/cancel boxes.
 */
namespace ZALDERIX.UX.Dialog
{
    public interface IMessageBoxFeedbackQuery
    {
        string Text { get; }
        string Caption { get; }
        MessageBoxSeverity Severity { get; }
    }

    public enum YesNoCancelResponse { Yes, No, Cancel }
    public enum YesNoResponse { Yes, No }
    public enum OkCancelResponse { Ok, Cancel }
    public enum MessageBoxSeverity { None, Info, Warning, Error }
}
