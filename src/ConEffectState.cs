/*
 * Connection effect states: None plus BrightSlow, BrightHigh and DarkSlow, numbered 0 to 3.
 */
namespace Panel
{
    /// <summary>
    /// 接続エフェクトの状態
    /// </summary>
    public enum ConEffectState
    {
        None = 0,
        BrightSlow = 1,
        BrightHigh = 2,
        DarkSlow = 3,
    }
}
