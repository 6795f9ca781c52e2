/*
 * Alien kinds numbered 0 to 29 in pairs, with None at -1. UserService builds each saved alien's
 * storage key from this integer value and scans every value on load, so renumbering would change
 * which saved entry each kind reads.
 */
namespace Panel
{
    /// <summary>
    /// エイリアンの種類
    /// </summary>
    public enum AlienType
    {
        None = -1,
        Yellow1 = 0,
        Yellow2 = 1,
        Orange1 = 2,
        Orange2 = 3,
        Blue1 = 4,
        Blue2 = 5,
        Head1 = 6,
        Head2 = 7,
        Dinasour1 = 8,
        Dinasour2 = 9,
        TV1 = 10,
        TV2 = 11,
        Insect1 = 12,
        Insect2 = 13,
        TwoReg1 = 14,
        TwoReg2 = 15,
        Tampopo1 = 16,
        Tampopo2 = 17,
        Rock1 = 18,
        Rock2 = 19,
        ThreeEye1 = 20,
        ThreeEye2 = 21,
        Slime1 = 22,
        Slime2 = 23,
        ZZZ1 = 24,
        ZZZ2 = 25,
        Ocha1 = 26,
        Ocha2 = 27,
        Sakana1 = 28,
        Sakana2 = 29,
    }
}
