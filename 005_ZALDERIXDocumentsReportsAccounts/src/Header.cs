/*
 * Describes the report header: the reporter name, the date and whether the work is official or
 * private, with value equality over all three.
 */
using System;
using System.Collections.Generic;

namespace ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain;

public sealed class Header
{
    public string NameOfReporter { get; }
    public DateTime Date { get; }
    public OfficialOrPrivate OfficialOrPrivate { get; }

    public Header(string nameOfReporter, DateTime date, OfficialOrPrivate officialOrPrivate)
    {
        // The name is trimmed before it is stored, so " A " and "A" produce equal headers; null is
        // rejected rather than defaulted.
        NameOfReporter = nameOfReporter?.Trim() ?? throw new ArgumentNullException(nameof(nameOfReporter));
        Date = date;
        OfficialOrPrivate = officialOrPrivate;
    }

    /// <summary>
    /// Equals(object) and the == operator reach this method through the default comparer, so every
    /// equality path compares the same three fields; DateTime == compares ticks only and ignores
    /// Kind.
    /// </summary>
    public bool Equals(Header? header)
    {
        return header != null &&
               NameOfReporter == header.NameOfReporter &&
               Date == header.Date &&
               OfficialOrPrivate == header.OfficialOrPrivate;
    }

    public override bool Equals(object? obj) => Equals(obj as Header);

    public override int GetHashCode()
    {
        int hashCode = 139821219;
        hashCode = hashCode * -1521134295 + EqualityComparer<string>.Default.GetHashCode(NameOfReporter);
        hashCode = hashCode * -1521134295 + Date.GetHashCode();
        hashCode = hashCode * -1521134295 + OfficialOrPrivate.GetHashCode();
        return hashCode;
    }

    public static bool operator ==(Header left, Header? right) => EqualityComparer<Header>.Default.Equals(left, right);
    public static bool operator !=(Header left, Header? right) => !(left == right);
}
