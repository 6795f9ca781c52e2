/*
 * Panel kinds numbered 0 to 19: None, Castle, Straight in two variants, and Cross, TJunction,
 * L1Junction and L2Junction in four variants each.
 */
namespace Panel
{
    /// <summary>
    /// パネルの種類
    /// </summary>
    public enum PanelType
    {
        None = 0,
        Castle = 1,
        Straight = 2,
        Straight90 = 3,
        Cross = 4,
        Cross90 = 5,
        Cross180 = 6,
        Cross270 = 7,
        TJunction = 8,
        TJunction90 = 9,
        TJunction180 = 10,
        TJunction270 = 11,
        L1Junction = 12,
        L1Junction90 = 13,
        L1Junction180 = 14,
        L1Junction270 = 15,
        L2Junction = 16,
        L2Junction90 = 17,
        L2Junction180 = 18,
        L2Junction270 = 19,
    }
}
