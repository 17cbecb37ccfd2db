/*
 * Three WPF interaction handlers that each turn a view-model request into a modal dialog and
 * return the user's answer as the result. Two show WinForms message boxes owned by the window of
 * the given element. The third opens the federal profile setup window through its service
 * singleton and reads the response its view model recorded. Handle blocks until the dialog closes,
 * so the caller gets its answer synchronously.
 */
using System;
using System.Reactive;
using System.Windows;
using System.Windows.Forms;
using DynamicData.Kernel;
using ZALDERIX.Services.Repository.Queries;
using ZALDERIX.UX.SetUpFederalProfile;
using ZALDERIX.UX.SetUpFederalProfile.Views;

namespace ZALDERIX.UX.Root.Invoices.Views;

public sealed class ConfirmAddInvoiceWithLowInvoiceNumber : WpfUserInteractionHandler<(int GivenNumber, int LastUsedNumber), bool>
{
    public override bool Handle(DependencyObject dependencyObject, (int GivenNumber, int LastUsedNumber) request)
    {
        // Button2 makes "No" the default, so pressing Enter does not save the out-of-order number.
        var result = System.Windows.Forms.MessageBox.Show(dependencyObject.GetWinformsIWin32Window(),
            "There are invoices with numbers larger than the one you have given.\n\n" +
            $"The latest is {PrintNumber(request.LastUsedNumber)}; you gave {PrintNumber(request.GivenNumber)}.\n\n" +
            "Save anyway?",
            "Save Changes",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Warning,
            MessageBoxDefaultButton.Button2);

        // Any answer other than Yes yields false.
        return result == DialogResult.Yes;
    }

    /// <summary>
    /// Appends the decimal digit count, which is floor(log10(|n|) + 1): 1234 gives floor(4.09) = 4,
    /// so "1234 (4 digits)". Zero makes Log10 return negative infinity, which is counted as 1
    /// digit. A negative value is counted by its magnitude, so -56 gives "-56 (2 digits)".
    /// </summary>
    private static string PrintNumber(int n)
    {
        var value = Math.Floor(Math.Log10(Math.Abs(n)) + 1);
        var digits = double.IsNegativeInfinity(value) ? 1 : (int)value;
        return $"{n} ({digits} {(digits > 1 ? "digits" : "digit")})";
    }
}

public sealed class NotifyInvoiceNumberCollision : WpfUserInteractionHandler<Unit, Unit>
{
    public override Unit Handle(DependencyObject dependencyObject, Unit request)
    {
        _ = System.Windows.Forms.MessageBox.Show(dependencyObject.GetWinformsIWin32Window(),
            "An existing invoice or voucher already has this invoice number. Numbers must be unique.",
            "Save Changes",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);

        return Unit.Default;
    }
}

public sealed class QuerySetUpFederalProfile : WpfUserInteractionHandler<ValidationOptions, bool>
{
    public override bool Handle(DependencyObject dependencyObject, ValidationOptions request)
    {
        var (vm, window) = SetUpFederalProfileService.Instance.UICreateWindow(request);
        window.ShowDialog(dependencyObject);

        // If the dialog closed without setting a response, ValueOrDefault gives false.
        return vm.DialogBoxBehavior.Response.ValueOrDefault();
    }
}
