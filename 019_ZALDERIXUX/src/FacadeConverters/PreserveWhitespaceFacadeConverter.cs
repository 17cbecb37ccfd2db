using System;
using System.Text;

namespace ZALDERIX.UX.FacadeConverters
{
  /// <summary>
  /// Converter that preserves whitespace entered into an underlying string buffer.  This is useful for situations when
  /// two-way binding is used, since controls like text boxes have a tendency of resetting whitespace.  By using
  /// this converter, it helps prevent this behavior, by preserving the whitespace that was entered.
  /// </summary>
  public sealed class PreserveWhitespaceFacadeConverter : TwoWayFacadeConverter<string, string>
  {
    private string _lastFacadeValue = null;

    public bool PreserveLeadingWhitespace { get; }
    public bool PreserveTrailingWhitespace { get; }
    public StringComparer Comparer { get; }

    private StringBuilder Builder { get; } = new StringBuilder();

    public PreserveWhitespaceFacadeConverter(bool preserveLeading, bool preserveTrailing, StringComparer comparer = null)
    {
      PreserveLeadingWhitespace = preserveLeading;
      PreserveTrailingWhitespace = preserveTrailing;
      Comparer = comparer ?? StringComparer.InvariantCulture;
    }

    /// <summary>
    /// Creates a default converter that preserves trailing whitespace
    /// </summary>
    public static PreserveWhitespaceFacadeConverter CreateDefault() =>
      new PreserveWhitespaceFacadeConverter(false, true);

    public override string FacadeToSource(string facadeValue)
    {
      _lastFacadeValue = facadeValue;
      return facadeValue;
    }

    public override string SourceToFacade(string sourceValue)
    {
      if (sourceValue == null)
      {
        return null;
      }

      if (!Comparer.Equals(sourceValue.Trim(), _lastFacadeValue?.Trim() ?? String.Empty))
      {
        return sourceValue;
      }

      int leadingCount = 0;
      string leadingData = null;

      int trailingCount = 0;
      string trailingData = null;

      if (PreserveLeadingWhitespace)
      {
        leadingCount = CountLeadingWhitespace(_lastFacadeValue);
        leadingData = _lastFacadeValue?.Substring(0, leadingCount);
      }

      if (PreserveTrailingWhitespace)
      {
        trailingCount = CountTrailingWhitespace(_lastFacadeValue);
        trailingData = _lastFacadeValue?.Substring(_lastFacadeValue.Length - trailingCount, trailingCount);
      }

      Builder.Clear();
      Builder.Append(leadingData);
      string coreValue = PreserveLeadingWhitespace ? sourceValue.TrimStart() : sourceValue;
      Builder.Append(PreserveTrailingWhitespace ? coreValue.TrimEnd() : coreValue);
      Builder.Append(trailingData);
      return Builder.ToString();
    }

    private int CountLeadingWhitespace(string s)
    {
      if (s == null)
      {
        return 0;
      }

      int count = 0;
      for (int i = 0; i < s.Length; i++)
      {
        if (!Char.IsWhiteSpace(s[i]))
        {
          break;
        }
        count++;
      }

      return count;
    }

    private int CountTrailingWhitespace(string s)
    {
      if (s == null)
      {
        return 0;
      }

      int count = 0;
      for (int i = s.Length - 1; i >= 0; i--)
      {
        if (!Char.IsWhiteSpace(s[i]))
        {
          break;
        }
        count++;
      }

      return count;
    }
  }
}
