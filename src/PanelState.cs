/*
 * Panel states numbered 0 to 7, from None to End; the lost and appear states each have a chain
 * variant.
 */
namespace Panel
{
    /// <summary>
    /// パネルの状態
    /// </summary>
    public enum PanelState
    {
        None = 0,
        Normal = 1,
        Chain = 2,
        Lost = 3,
        LostChain = 4,
        Appear = 5,
        AppearChain = 6,
        End = 7,
    }
}
