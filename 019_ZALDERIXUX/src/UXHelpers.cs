/*
 * Small helpers for view models and views: run a command when it can execute, and compare two
 * strings with null and empty taken as equal.
 */
using System;
using System.Windows.Input;

namespace ZALDERIX.UX
{
    public static class UXHelpers
    {
        public static void Invoke(ICommand command)
        {
            if (command is null) throw new ArgumentNullException(nameof(command));

            if (command.CanExecute(null))
            {
                command.Execute(null);
            }
        }

        public static bool StringEquals(string a, string b)
        {
            return string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.Ordinal);
        }
    }
}
