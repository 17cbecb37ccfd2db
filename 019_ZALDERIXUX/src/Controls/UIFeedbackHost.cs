/*
 * Shows DialogContext message-box queries as WPF message boxes. Setting Context calls
 * UnregisterAll on the previous context and registers four post handlers on the new one: a plain
 * notice, OK/Cancel, Yes/No and Yes/No/Cancel. Every handler goes through ShowMessageBox, which
 * picks an icon from the severity and attaches the box to the containing window when one is found.
 * The Get*Response methods then translate the MessageBoxResult back into the query's own response
 * enum. Any result outside the expected set for those buttons throws
 * EnumCaseNotImplementedException.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using ZALDERIX.Domain;
using ZALDERIX.UX.Dialog;

namespace ZALDERIX.UX.Controls
{
    /// <summary>
    /// A host for attaching to a <see cref="DialogContext"/>. This class simply displays messages to the UI in Windows Message
    /// Boxes.
    /// </summary>
    public sealed partial class UIFeedbackHost : Control
    {
        /// <summary>
        /// Runs on every change. Clearing Context to null only unregisters the old context, and a
        /// new context gets handlers bound to this host instance.
        /// </summary>
        public static DependencyProperty ContextProperty = DependencyProperty.Register(nameof(Context), typeof(DialogContext),
            typeof(UIFeedbackHost), new PropertyMetadata((DependencyObject sender, DependencyPropertyChangedEventArgs args) =>
            {
                (args.OldValue as DialogContext)?.UnregisterAll();

                if (args.NewValue is DialogContext dialogContext)
                {
                    ((UIFeedbackHost)sender).RegisterHandlers(dialogContext);
                }
            }));

        public UIFeedbackHost()
        {
            Focusable = false;
        }

        public DialogContext Context
        {
            get => (DialogContext)GetValue(ContextProperty);
            set => SetValue(ContextProperty, value);
        }

        private void RegisterHandlers(DialogContext ctx)
        {
            // A plain query has no answer, so it shows a single OK button and returns
            // Unit.Default.
            ctx.RegisterPostHandler((MessageBoxQuery q) =>
            {
                ShowMessageBox(q, MessageBoxButton.OK, MessageBoxResult.OK);
                return System.Reactive.Unit.Default;
            });

            ctx.RegisterPostHandler((MessageBoxQuery<OkCancelResponse> q) =>
            {
                return GetOkCancelResponse(ShowMessageBox(q, MessageBoxButton.OKCancel,
                    GetDefaultResult(q.DefaultResponse)));
            });

            ctx.RegisterPostHandler((MessageBoxQuery<YesNoResponse> q) =>
            {
                return GetYesNoResponse(ShowMessageBox(q, MessageBoxButton.YesNo,
                    GetDefaultResult(q.DefaultResponse)));
            });

            ctx.RegisterPostHandler((MessageBoxQuery<YesNoCancelResponse> q) =>
            {
                return GetYesNoCancelResponse(ShowMessageBox(q, MessageBoxButton.YesNoCancel,
                    GetDefaultResult(q.DefaultResponse)));
            });
        }

        private MessageBoxResult ShowMessageBox(IMessageBoxFeedbackQuery query, MessageBoxButton buttons,
            MessageBoxResult defaultResult)
        {
            var window = this.FindWpfWindow();
            var icon = GetIcon(query.Severity);

            // With an owning window, the window title is the fallback caption. Without one, the
            // caption comes from the severity; for example, Warning gives "Warning".
            if (window != null)
            {
                return MessageBox.Show(this.FindWpfWindow(), query.Text, query.Caption ?? window.Title, buttons, icon,
                    defaultResult);
            }
            else
            {
                return MessageBox.Show(query.Text, query.Caption ?? GetDefaultMessageBoxCaption(query.Severity),
                    buttons, icon, defaultResult);
            }
        }

        private string GetDefaultMessageBoxCaption(MessageBoxSeverity severity)
        {
            // None and Info both fall to the discard arm and give "Information".
            return severity switch
            {
                MessageBoxSeverity.Warning => "Warning",
                MessageBoxSeverity.Error => "Error",
                _ => "Information"
            };
        }

        private OkCancelResponse GetOkCancelResponse(MessageBoxResult result)
        {
            // Only OK and Cancel are expected from an OKCancel box; any other result throws rather
            // than guessing an answer.
            return result switch
            {
                MessageBoxResult.OK => OkCancelResponse.Ok,
                MessageBoxResult.Cancel => OkCancelResponse.Cancel,
                _ => throw new EnumCaseNotImplementedException(result)
            };
        }

        private YesNoResponse GetYesNoResponse(MessageBoxResult result)
        {
            return result switch
            {
                MessageBoxResult.Yes => YesNoResponse.Yes,
                MessageBoxResult.No => YesNoResponse.No,
                _ => throw new EnumCaseNotImplementedException(result)
            };
        }

        private YesNoCancelResponse GetYesNoCancelResponse(MessageBoxResult result)
        {
            return result switch
            {
                MessageBoxResult.Yes => YesNoCancelResponse.Yes,
                MessageBoxResult.No => YesNoCancelResponse.No,
                MessageBoxResult.Cancel => YesNoCancelResponse.Cancel,
                _ => throw new EnumCaseNotImplementedException(result)
            };
        }

        /// <summary>
        /// Asterisk, Exclamation and Hand are the Information, Warning and Error images. An
        /// undefined severity throws.
        /// </summary>
        private MessageBoxImage GetIcon(MessageBoxSeverity severity)
        {
            return severity switch
            {
                MessageBoxSeverity.None => MessageBoxImage.None,
                MessageBoxSeverity.Info => MessageBoxImage.Asterisk,
                MessageBoxSeverity.Warning => MessageBoxImage.Exclamation,
                MessageBoxSeverity.Error => MessageBoxImage.Hand,
                _ => throw new EnumCaseNotImplementedException(severity)
            };
        }
    }
}
