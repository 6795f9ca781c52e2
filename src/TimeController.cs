/*
 * Shows the remaining round time as a bar and as whole-second digits.
 */
using UnityEngine;

namespace Panel {
public class TimeController : MonoBehaviour {

    private const float StartX = 1.5f;
    private const float GoalX = -3.75f;
    private const float DiffX = StartX - GoalX;

    [SerializeField] private Transform Mask;
    [SerializeField] private SpriteRenderer[] digit;
    [SerializeField] private Sprite[] sprites;

    public void Set(float second) {
        // The mask moves linearly from x = -3.75 at 0 seconds to 1.5 at 60. For example, 30
        // seconds gives -3.75 + 5.25 * 0.5 = -1.125. Times outside 0 to 60 are clamped.
        float percent = second / 60f;
        percent = Mathf.Clamp01(percent);
        Vector3 maskPos = Mask.position;
        maskPos.x = GoalX + DiffX * percent;
        Mask.position = maskPos;

        // The digits show the floor, so 4.9 seconds reads 4.
        int number = Mathf.FloorToInt(second);

        for (int i = digit.Length - 1; i >= 0; i--) {
            int pos = (int)Mathf.Pow(10f, i);
            int num = number / pos;
            number -= num * pos;
            digit[i].sprite = Get(num);
        }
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
