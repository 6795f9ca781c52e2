/*
 * Shows the end-of-round result popup. Open fills every number row, hides the rows and disables
 * the buttons, then scales the background up over 0.25 seconds. When that tween ends, iTween calls
 * AnimationStart, which starts the timer Update uses to reveal one row every 0.75 seconds with a
 * sound. At 5 seconds it opens the alien obtain popup if new aliens exist and enables the buttons.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Panel {
public class ResultPopupController : MonoBehaviour {

    [SerializeField] private ResultNumberController lost;
    [SerializeField] private ResultNumberController combo;
    [SerializeField] private ResultNumberController alien;
    [SerializeField] private ResultNumberController score;
    [SerializeField] private ResultNumberController highScore;
    [SerializeField] private AlienBonusController alienBonus;

    [SerializeField] private UnityEngine.UI.Button shareButton;
    [SerializeField] private UnityEngine.UI.Button retryButton;
    [SerializeField] private UnityEngine.UI.Button okButton;

    [SerializeField] private GameObject background;
    /// <summary>
    /// Base step for all timing; the reveal thresholds in Update are multiples of it.
    /// </summary>
    private const float Second = 0.25f;
    private float second;
    private bool isHighScore;

    private List<AlienObtainData> obtainAlien;
    /// <summary>
    /// Set once the final step has run, so the obtain popup and button enabling happen only once
    /// per Open.
    /// </summary>
    private bool isObtainOpen;

    private bool isAnimation;

    public void Open(int lost, int combo, int alien, int score, int highScore, bool isHighScore, AlienBonus alienBonus, List<AlienObtainData> obtainAlien) {
        this.lost.Set(lost);
        this.combo.Set(combo);
        this.alien.Set(alien);
        this.score.Set(score);
        this.highScore.Set(highScore);
        this.alienBonus.Set(alienBonus);

        this.isHighScore = isHighScore;
        this.obtainAlien = obtainAlien;

        // Starting at zero scale makes the tween grow the popup from nothing.
        background.transform.localScale = Vector3.zero;

        isAnimation = false;
        isObtainOpen = false;

        this.lost.gameObject.SetActive(false);
        this.combo.gameObject.SetActive(false);
        this.alien.gameObject.SetActive(false);
        this.score.gameObject.SetActive(false);
        this.alienBonus.gameObject.SetActive(false);
        this.highScore.gameObject.SetActive(false);

        shareButton.enabled = false;
        retryButton.enabled = false;
        okButton.enabled = false;

        // Share button visibility depends on SocialManager.CanShare and is rechecked on resume in
        // OnApplicationPause.
        shareButton.gameObject.SetActive(SingletonBase<SocialManager>.Instance.CanShare());

        this.gameObject.SetActive(true);
        iTween.ScaleTo(background, iTween.Hash(
            "x", 1, "y", 1, "z", 1, "time", ResultPopupController.Second, "oncomplete", "AnimationStart", "oncompletetarget", this.gameObject
        ));
    }

    /// <summary>
    /// iTween calls this by name from the oncomplete option in Open, so renaming it stops the
    /// reveal.
    /// </summary>
    private void AnimationStart() {
        second = 0f;
        isAnimation = true;
    }

    /// <summary>
    /// Hidden at load until Open activates it.
    /// </summary>
    void Awake() {        
            this.gameObject.SetActive(false);
    }

    void OnApplicationPause(bool pauseStatus) {
        if (!pauseStatus) {
            shareButton.gameObject.SetActive(SingletonBase<SocialManager>.Instance.CanShare());
        }
    }

    void Update() {
        if (!isAnimation) {
            return;
        }

        second += Time.deltaTime;
        // The reveal thresholds are 0.75, 1.5, 2.25, 3.0, 3.75 and 4.5 seconds. Each checks
        // activeSelf, so its sound plays once even as second keeps growing.
        if(second >= ResultPopupController.Second * 3f && !lost.gameObject.activeSelf) {
            SoundManager.Instance.PlaySE("result_se_koumoku", 1f);
            lost.gameObject.SetActive(true);
        }
        if(second >= ResultPopupController.Second * 6f && !combo.gameObject.activeSelf) {
            SoundManager.Instance.PlaySE("result_se_koumoku", 1f);
            combo.gameObject.SetActive(true);
        }
        if(second >= ResultPopupController.Second * 9f && !alien.gameObject.activeSelf) {
            SoundManager.Instance.PlaySE("result_se_koumoku", 1f);
            alien.gameObject.SetActive(true);
        }
        if(second >= ResultPopupController.Second * 12f && !alienBonus.gameObject.activeSelf) {
            SoundManager.Instance.PlaySE("result_se_koumoku", 1f);
            alienBonus.gameObject.SetActive(true);
        }
        if(second >= ResultPopupController.Second * 15f && !score.gameObject.activeSelf) {
            SoundManager.Instance.PlaySE("result_se_koumoku", 1f);
            score.gameObject.SetActive(true);
        }
        if(second >= ResultPopupController.Second * 18f && !highScore.gameObject.activeSelf) {
            SoundManager.Instance.PlaySE("result_se_koumoku", 1f);
            highScore.gameObject.SetActive(true);

            // The extra jingle plays only for a new high score, together with the high score row.
            if (isHighScore) {
                SoundManager.Instance.PlaySE("result_jingle", 1f);
            }
        }

        // Runs at 5 seconds. The obtain popup is created only for a non-empty list.
        if (second >= ResultPopupController.Second * 20f && !isObtainOpen) {
            if (obtainAlien != null && obtainAlien.Count > 0) {
                UnityEngine.Object prefab = Resources.Load("Prefabs/Popup/AlienObtain");
                GameObject loadObj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
                AlienObtainPopupController ctrl = loadObj.GetComponent<AlienObtainPopupController>();

                ctrl.Initialize(obtainAlien);
            }

            shareButton.enabled = true;
            retryButton.enabled = true;
            okButton.enabled = true;
            isObtainOpen = true;
        }
    }
}
}
