namespace ZALDERIX.ReportGen.Export
{
    /// <summary>
    /// Defines an interface which can print.
    /// </summary>
    public interface IPrint
    {
        /// <summary>
        /// Prints the document with a dialog.
        /// </summary>
        /// <returns><c>true</c> if the document was printed; <c>false</c> otherwise.</returns>
        bool Print();
    }
}
