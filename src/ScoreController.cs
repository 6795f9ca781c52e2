/*
 * Draws the score with digit sprites and animates it. Send sets a target, and each frame adds 2500
 * per second of elapsed time, clamped to that target.
 */
using UnityEngine;

namespace Panel {
public class ScoreController : MonoBehaviour {

    private int targetScore;
    private int currentScore;

    [SerializeField] private SpriteRenderer[] digit;
    [SerializeField] private Sprite[] sprites;

    void Update() {
        // Send sets the target that Update counts toward, while Set draws a value immediately.
        currentScore += (int)(Time.deltaTime * 2500);
        currentScore = Mathf.Clamp(currentScore, 0, targetScore);
        Set(currentScore);
    }

    public void Send(int score) {
        targetScore = score;
    }

    public void Set(int score) {
        // digit[i] shows the 10^i place, filled from the top. For example, with 3 digits a score
        // of 1234 puts 12 in digit[2], which Get shows as sprite 9.
        for (int i = digit.Length - 1; i >= 0; i--) {
            int pos = (int)Mathf.Pow(10f, i);
            int num = score / pos;
            score -= num * pos;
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
