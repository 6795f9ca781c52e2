using UnityEngine;
using UnityEngine.UI;

namespace Panel {
/// <summary>
/// Shows a number with one Image per digit, where digit[0] is the ones place, and hides leading
/// zeros.
/// </summary>
public class ResultNumberController : MonoBehaviour {

    [SerializeField] private Image[] digit;
    [SerializeField] private Sprite[] sprites;

    [SerializeField] private float interval;

    private Vector3? basePosition;

    public void Set(int number) {
        SetNumber(number);
        SortNumber(number);
    }

    private void SetNumber(int number) {                
        for (int i = digit.Length - 1; i >= 0; i--) {
            // Digits beyond the array length are not dropped: they pile into the top slot, which
            // Get caps at 9. With 3 slots, 1234 shows as 9, 3, 4.
            int pos = (int)Mathf.Pow(10f, i);
            int num = number / pos;
            number -= num * pos;
            digit[i].sprite = Get(num);
            digit[i].color = Color.white;
        }
    }

    private void SortNumber(int number) {
        // Slots above the number's length are hidden. The whole group then shifts left by interval
        // per hidden slot from its first position, so a second Set does not add to the shift.
        int len = number.ToString().Length;
        len = Mathf.Clamp(len, 0, digit.Length);

        int skipCount = 0;
        for (int i = len; i < digit.Length; i++) {
            digit[i].color = Color.clear;
            skipCount++;
        }

        if (basePosition == null) {
            basePosition = transform.localPosition;
        }
        var pos = basePosition.Value;
        pos.x -= interval * skipCount;
        transform.localPosition = pos;
    }

    private Sprite Get(int number) {
        if (number >= 10) {
            return sprites[9];
        } else {
            return sprites[number];
        }
    }
}
}
