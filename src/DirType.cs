/*
 * Four directions numbered clockwise from Top at 0 to Left at 3, with None at -1.
 */
namespace Panel
{
    /// <summary>
    /// 方向
    /// </summary>
    public enum DirType
    {
        None = -1,
        Top = 0,
        Right = 1,
        Bottom = 2,
        Left = 3,
    }
}
