/*
 * Pointer phases of one touch: press, drag and release, with None at zero.
 */
namespace Panel
{
    /// <summary>
    /// 入力の種類
    /// </summary>
    public enum InputType
    {
        None = 0,
        Down = 1,
        Drag = 2,
        Up = 3,
    }
}
