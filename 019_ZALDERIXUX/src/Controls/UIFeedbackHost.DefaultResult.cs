/*
 * The rest of UIFeedbackHost: the message-box button that a query's default response stands for.
 */
using System.Windows;
using ZALDERIX.Domain;
using ZALDERIX.UX.Dialog;

namespace ZALDERIX.UX.Controls
{
    public sealed partial class UIFeedbackHost
    {
        /// <summary>
        /// This method and the two overloads below map a query's default response to the
        /// message-box result of the same name. For example, OkCancelResponse.Cancel gives
        /// MessageBoxResult.Cancel. Any value outside the enum's named members throws
        /// EnumCaseNotImplementedException.
        /// </summary>
        private static MessageBoxResult GetDefaultResult(OkCancelResponse response)
        {
            return response switch
            {
                OkCancelResponse.Ok => MessageBoxResult.OK,
                OkCancelResponse.Cancel => MessageBoxResult.Cancel,
                _ => throw new EnumCaseNotImplementedException(response)
            };
        }

        /// <summary>
        /// Only Yes and No are mapped here; any other value of YesNoResponse throws.
        /// </summary>
        private static MessageBoxResult GetDefaultResult(YesNoResponse response)
        {
            return response switch
            {
                YesNoResponse.Yes => MessageBoxResult.Yes,
                YesNoResponse.No => MessageBoxResult.No,
                _ => throw new EnumCaseNotImplementedException(response)
            };
        }

        /// <summary>
        /// This is the only one of the three overloads that maps Cancel alongside Yes and No.
        /// </summary>
        private static MessageBoxResult GetDefaultResult(YesNoCancelResponse response)
        {
            return response switch
            {
                YesNoCancelResponse.Yes => MessageBoxResult.Yes,
                YesNoCancelResponse.No => MessageBoxResult.No,
                YesNoCancelResponse.Cancel => MessageBoxResult.Cancel,
                _ => throw new EnumCaseNotImplementedException(response)
            };
        }
    }
}
