/*
 * Rarity grades valued from C at -1 up to SS at 3, with None lowest.
 */
namespace Panel
{
    /// <summary>
    /// エイリアンのレアリティ
    /// </summary>
    public enum AlienRarity
    {
        None = -2,
        C = -1,
        B = 0,
        A = 1,
        S = 2,
        SS = 3,
    }
}
