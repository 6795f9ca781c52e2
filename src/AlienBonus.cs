/*
 * Bonus levels LV1 to LV6 numbered from zero, with None at -1.
 */
namespace Panel
{
    /// <summary>
    /// エイリアンボーナス
    /// </summary>
    public enum AlienBonus
    {
        None = -1,
        LV1 = 0,
        LV2 = 1,
        LV3 = 2,
        LV4 = 3,
        LV5 = 4,
        LV6 = 5,
    }
}
