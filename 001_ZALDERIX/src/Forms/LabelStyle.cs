/*
 * Immutable description of a label: required text, a font, optional colors and an optional click
 * action.
 */
using System;
using System.Drawing;

namespace ZALDERIX.Forms;

public sealed record LabelStyle
{
    public Font Font { get; init; }

    public Color? ForeColor { get; init; }

    public Color? BackColor { get; init; }

    public required string Text { get; init; }

    public Action? OnClick { get; init; }
}
