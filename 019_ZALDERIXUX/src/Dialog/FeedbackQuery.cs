/*
 * Defines queries that can be posted to a DialogContext. The generic base ties each query to its
 * response type, which lets Post infer TResponse. The two message-box queries carry text, an
 * optional caption and a severity; the generic one also carries a default response.
 */
using System.Reactive;

namespace ZALDERIX.UX.Dialog;

public abstract class IFeedbackQuery<TResponse> : IFeedbackQuery
{
    protected IFeedbackQuery()
    {
    }
}

/// <summary>
/// The response type is Unit, so posting this query returns no meaningful value.
/// </summary>
public sealed class MessageBoxQuery : IFeedbackQuery<Unit>, IMessageBoxFeedbackQuery
{
    public string Text { get; }
    public string? Caption { get; }
    public MessageBoxSeverity Severity { get; }

    public MessageBoxQuery(string text, MessageBoxSeverity severity = MessageBoxSeverity.None, string? caption = null)
    {
        Text = text;
        Caption = caption;
        Severity = severity;
    }
}

public sealed class MessageBoxQuery<TResponse> : IFeedbackQuery<TResponse>, IMessageBoxFeedbackQuery
{
    public string Text { get; }
    public string? Caption { get; }
    public MessageBoxSeverity Severity { get; }
    /// <summary>
    /// DefaultResponse is stored as given; whatever handles the query decides how to use it.
    /// </summary>
    public TResponse DefaultResponse { get; }

    public MessageBoxQuery(string text, MessageBoxSeverity severity, TResponse defaultResponse, string? caption = null)
    {
        Text = text;
        Caption = caption;
        Severity = severity;
        DefaultResponse = defaultResponse;
    }
}
