/*
 * Immutable value holding integer X and Y coordinates together with a width and height.
 */
namespace ZALDERIX.UX.Documentation.ViewModels;

public readonly struct ViewerPoint(int x, int y, int width, int height)
{
    public int X { get; } = x;
    public int Y { get; } = y;
    public int Width { get; } = width;
    public int Height { get; } = height;
}
