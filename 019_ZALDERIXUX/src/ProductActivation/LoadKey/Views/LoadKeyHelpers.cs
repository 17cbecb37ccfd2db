/*
 * Helpers that let the user pick an activation key file and try to load it, then report each
 * result in a message box. OpenAndLoad keeps reopening the file dialog after a failed load. It
 * stops when a load succeeds or the user cancels. MessageBoxForResult maps every handled result to
 * a message and is also used on its own for results from elsewhere.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using ZALDERIX.Domain;
using ZALDERIX.ProductActivation;

namespace ZALDERIX.UX.ProductActivation.LoadKey.Views
{
    /// <summary>
    /// Pairs whether the dialog was confirmed with the chosen path.
    /// </summary>
    public readonly struct SelectFileResult
    {
        public bool Okay { get; }
        public string FilePath { get; }

        public SelectFileResult(bool okay, string filePath)
        {
            Okay = okay;
            FilePath = filePath;
        }
    }

    public static class LoadKeyHelpers
    {
        private static SelectFileResult SelectFile(Window owner = null)
        {
            var dialog = new OpenFileDialog
            {
                Filter = ActivationHelper.ActivationKeyDialogFilter
            };

            // ShowDialog returns a nullable bool; null counts as cancelled.
            var okay = dialog.ShowDialog(owner) ?? false;

            return new SelectFileResult(okay, dialog.FileName);
        }

        /// <summary>
        /// Returns true only after a Success result. Cancelling the dialog at any point ends the
        /// loop with false. loadFunc is called once per chosen file.
        /// </summary>
        public static bool OpenAndLoad(Func<string, LoadActivationKeyResult> loadFunc, Window owner = null)
        {
            if (loadFunc is null)
            {
                throw new ArgumentNullException(nameof(loadFunc));
            }

            while (true)
            {
                var select = SelectFile();
                if (!select.Okay)
                {
                    break;
                }

                var loadKeyResult = loadFunc(select.FilePath);
                // The message is shown for every attempt, including the final success, before the
                // loop decides whether to retry.
                MessageBoxForResult(owner, loadKeyResult);

                if (loadKeyResult == LoadActivationKeyResult.Success)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each result value must have a case here; any other value throws
        /// EnumCaseNotImplementedException.
        /// </summary>
        public static void MessageBoxForResult(Window owner, LoadActivationKeyResult result)
        {
            switch (result)
            {
                case LoadActivationKeyResult.Success:
                    Ok(owner, "Your activation key was loaded successfully.");
                    break;

                // Both results get the same message.
                case LoadActivationKeyResult.ExpiredKeyNotLicensed:
                case LoadActivationKeyResult.InvalidOrExpired:
                    Error(owner, "The key you selected is not a valid activation key, or it has expired.");

                    break;

                case LoadActivationKeyResult.ExpiredKeyWithIrrelevantKeyAlreadyLoaded:
                    Error(owner, "The key you selected has already expired.");
                    break;

                case LoadActivationKeyResult.IrrelevantActivationKey:
                    Error(owner, "The key you selected cannot be loaded in this version of Elbera.");
                    break;

                case LoadActivationKeyResult.KeyCouldNotBeRead:
                    Error(owner, "The key you selected could not be read.");
                    break;

                default:
                    throw new EnumCaseNotImplementedException(result);
            }
        }

        /// <summary>
        /// Ok and Error differ only in the icon shown.
        /// </summary>
        private static void Ok(Window owner, string message)
        {
            MessageBox.Show(message, "Load Activation Key", MessageBoxButton.OK, MessageBoxImage.None);
        }

        private static void Error(Window owner, string message)
        {
            MessageBox.Show(message, "Load Activation Key", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
