/*
 * Groups seventeen WPF Style objects, one for each kind of formatted element, into a single
 * immutable value that can be passed around as a unit.
 */
using System.Windows;

namespace ZALDERIX.UX.Documentation.Views;

/// <summary>
/// Every positional parameter must be supplied, and none is checked for null; record equality
/// compares all seventeen values in turn.
/// </summary>
public sealed record FlowDocumentBuilderStyleOptions(
    Style Header1Style,
    Style Header2Style,
    Style Header3Style,
    Style Header4Style,
    Style Header5Style,
    Style Header6Style,
    Style SubsectionStyle,
    Style BodyStyle,
    Style CodeStyle,
    Style NavPathStyle,
    Style AlertInfoStyle,
    Style AlertWarningStyle,
    Style AlertDangerStyle,
    Style OrderedListStyle,
    Style UnorderedListStyle,
    Style BreadcrumbStyle,
    Style QuoteStyle);
