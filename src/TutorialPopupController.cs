/*
 * Pages through a tutorial popup. Awake shows page 0 at zero scale, Start grows it in, and the
 * left and right buttons wrap through the pages. The OK button runs closeAction first, then
 * shrinks the popup and destroys it when the tween ends.
 */
using UnityEngine;

namespace Panel {
public class TutorialPopupController : MonoBehaviour {

    public System.Action closeAction;

    [SerializeField] private UnityEngine.UI.Image imgae;
    [SerializeField] private UnityEngine.UI.Image disc;
    [SerializeField] private UnityEngine.UI.Image number;

    [SerializeField] private Sprite[] tutorialTex;
    [SerializeField] private Sprite[] disTex;
    [SerializeField] private Sprite[] numberTex;
    [SerializeField] private GameObject background;
    [SerializeField] private GameObject left;
    [SerializeField] private GameObject right;
    [SerializeField] private GameObject center;

    /// <summary>
    /// When false, the arrows show only where a page exists in that direction, and the center
    /// button shows only on the last page.
    /// </summary>
    [SerializeField] private bool isCircle = true;

    private int index;

    void Awake() {
        index = 0;
        // The three sprite arrays are read with one shared index.
        imgae.sprite = tutorialTex[index];
        disc.sprite = disTex[index];
        number.sprite = numberTex[index];       
        background.transform.localScale = Vector3.zero;
    }

    void Start() {
        iTween.ScaleTo(background, iTween.Hash(
            "x", 1, "y", 1, "z", 1, "time", 0.25f
        ));
    }

    void Update() {
        if (!isCircle) {
            left.SetActive(false);
            right.SetActive(false);
            center.SetActive(false);

            if (0 < index) {
                left.SetActive(true);
            }
            if (index < tutorialTex.Length - 1) {
                right.SetActive(true);
            }
            if (index == tutorialTex.Length - 1) {
                center.SetActive(true);
            }
        }
    }

    public void OnClickOKButton() {
        if(closeAction != null) {
            closeAction();
        }

        SoundManager.Instance.PlaySE("se_sentaku", 1f);
        iTween.ScaleTo(background, iTween.Hash(
            "x", 0, "y", 0, "z", 0, "time", 0.25f, "oncomplete", "Close", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// iTween calls this by name from the oncomplete option of the OK tween.
    /// </summary>
    private void Close() {
        Destroy(this.gameObject);
    }

    public void OnClickRightButton() {
        // Stepping past the last page wraps to 0, and the left button wraps from 0 to the last
        // page.
        index++;
        if (index >= tutorialTex.Length) {
            index = 0;
        }

        SoundManager.Instance.PlaySE("se_sentaku", 1f);
        imgae.sprite = tutorialTex[index];
        number.sprite = numberTex[index];
        disc.sprite = disTex[index];
    }

    public void OnClickLeftButton() {
        index--;
        if (index < 0) {
            index = tutorialTex.Length - 1;
        }

        SoundManager.Instance.PlaySE("se_sentaku", 1f);
        imgae.sprite = tutorialTex[index];
        number.sprite = numberTex[index];
        disc.sprite = disTex[index];
    }
}
}
