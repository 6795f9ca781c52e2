/*
 * Alien states numbered from None at zero through Wait, Prepare and Complete.
 */
namespace Panel
{
    /// <summary>
    /// エイリアンの状態
    /// </summary>
    public enum AlienState
    {
        None = 0,
        Wait = 1,
        Prepare = 2,
        Complete = 3,
    }
}
