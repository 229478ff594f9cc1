/*
 * Gives each of the four screen edges a fixed number from 0 to 3.
 */
namespace BurnSupport
{
    internal enum ScreenEdge
    {
        Top = 0,
        Buttom = 1,
        Left = 2,
        Right = 3
    }
}
