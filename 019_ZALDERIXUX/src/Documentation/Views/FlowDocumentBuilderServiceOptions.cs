/*
 * Groups four builder dependencies so they travel together as one value.
 */
using System;
using ZALDERIX.Documentation;
using ZALDERIX.UX.Documentation.ViewModels;

namespace ZALDERIX.UX.Documentation.Views;

/// <summary>
/// Positional parameters become init-only properties, fixed once an instance is constructed.
/// </summary>
public sealed record FlowDocumentBuilderServiceOptions(
    DocService DocService,
    TemplateResolver TemplateResolver,
    LinkNavigator LinkNavigator,
    Action<string> NavigateXRef);
