/*
 * Connection shapes numbered 0 to 29 without gaps. Variants of one shape carry the suffixes _90,
 * _180 or _270, and not every shape has all four.
 */
namespace Panel
{
    /// <summary>
    /// 接続の種類
    /// </summary>
    public enum ConnectType
    {
        None = 0,
        Straight = 1,
        Straight_90 = 2,
        Cross = 3,
        T1 = 4,
        T1_90 = 5,
        T1_180 = 6,
        T1_270 = 7,
        T2 = 8,
        T2_90 = 9,
        T2_180 = 10,
        T2_270 = 11,
        L1 = 12,
        L1_180 = 13,
        L2 = 14,
        Castle1 = 15,
        Castle1_90 = 16,
        Castle1_180 = 17,
        Castle1_270 = 18,
        Castle2_1 = 19,
        Castle2_1_90 = 20,
        Castle2_2 = 21,
        Castle2_2_90 = 22,
        Castle2_2_180 = 23,
        Castle2_2_270 = 24,
        Castle3 = 25,
        Castle3_90 = 26,
        Castle3_180 = 27,
        Castle3_270 = 28,
        Castle4 = 29,
    }
}
