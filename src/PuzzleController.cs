/*
 * Runs one timed round of a 5×5 rotating-panel puzzle. It reads mouse taps and drags and passes
 * them to PuzzleService as rotations or resets, then mirrors the service's panel, score, time and
 * combo state onto scene objects every frame. Start maps the board children to a grid, loads
 * materials, and either starts play at once or waits for a first-run tutorial popup to close. Each
 * Play frame handles input, refreshes the view, spawns and moves aliens, runs the five-second
 * countdown, then the turn and game timers, and finally the end check. When the round ends it
 * applies the alien bonus, stores new aliens and any high score, and opens the result popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Panel {

public class PuzzleController : MonoBehaviour {

    /// <summary>
    /// Turns true on the first press that lands on a mass. Only this class can set it, and nothing
    /// here sets it back to false, so both timers run from then on.
    /// </summary>
    public bool IsCountTime { get; private set; }
    /// <summary>
    /// Pulse level for chained panels, ping-ponged between 0 and 0.5 by UpdateBlend. blendSign is
    /// the current direction: +1 rising, -1 falling.
    /// </summary>
    private float blendValue;
    private float blendSign = 1f;

    private GameState gameState;
    private PuzzleService puzzleService;

    [SerializeField] private Transform board;
    /// <summary>
    /// Indexed [y][x], matching PuzzleService.GetPanelData(x, y) and MassData coordinates.
    /// </summary>
    private PanelController[][] panelList;

    [SerializeField] private TimeController timeController;
    [SerializeField] private ComboController comboController;
    [SerializeField] private ScoreController scoreController;

    [SerializeField] private AlienController alienPrefab;
    [SerializeField] private Sprite[] alienSprites;
    [SerializeField] private Sprite[] raritySprites;
    /// <summary>
    /// Spawned alien objects keyed by the mass they stand on. UpdateAlien adds an entry when an
    /// alien appears and removes it when the alien leaves along a path.
    /// </summary>
    private Dictionary<MassData, AlienController> alien = new Dictionary<MassData, AlienController>();

    /// <summary>
    /// Handle of the countdown coroutine. A non-null value also marks that the five-second warning
    /// has already started.
    /// </summary>
    private Coroutine countDownIE;

    [SerializeField] private InGameViewController uiController;
    [SerializeField] private ResultPopupController resultPopup;
    [SerializeField] private Animator timeAlert;
    [SerializeField] private Animator oneSelfAnimator;
    /// <summary>
    /// Input state for one press: inputTypeAgo is the last handled phase, tapDownPos is the world
    /// point of the press, and saveMass is the pressed cell. All three are cleared on release.
    /// </summary>
    private InputType inputTypeAgo;
    private Vector2? tapDownPos;
    private MassData? saveMass;

    void Start() {
        UnityEngine.Random.seed = Environment.TickCount;

        // Board children are named by the index x + y * 5, so cell (3, 2) is the child named "13".
        panelList = new PanelController[5][];
        for (int y = 0; y < panelList.Length; y++) {
            panelList[y] = new PanelController[5];

            for (int x = 0; x < panelList[y].Length; x++) {
                int index = x + y * 5;
                Transform massObj = board.FindChild(index.ToString());
                panelList[y][x] = massObj.GetComponent<PanelController>();
            }
        }

        // Each material loaded here is released under the same name in OnDestroy.
        MaterialManager.Instance.Load("Castle");
        MaterialManager.Instance.Load("Straight");
        MaterialManager.Instance.Load("Cross");
        MaterialManager.Instance.Load("L1Junction");
        MaterialManager.Instance.Load("L2Junction");
        MaterialManager.Instance.Load("TJunction");

        timeAlert.gameObject.SetActive(false);

        // The service must exist before ResetAllPanelRotate and UpdateView, which both read panel
        // data from it.
        puzzleService = new PuzzleService();
        ResetAllPanelRotate();
        UpdateView();

        // On first run the key is saved at once, so the tutorial shows only once. gameState is not
        // set to Play on this branch, so Update does nothing until the popup runs closeAction.
        if (!PrefsUtility.ExistKey(AppSetting.TutorialKey)) {
            UnityEngine.Object prefab = Resources.Load("Prefabs/Popup/Tutorial1_3");
            GameObject loadObj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            TutorialPopupController tutorial = loadObj.GetComponent<TutorialPopupController>();
            tutorial.closeAction = () => {
                this.gameState = GameState.Play;
            };
            PrefsUtility.SaveCipher(AppSetting.TutorialKey, "done");
            HomeViewController.IsShowLastTutorial = true;
        } else {
            gameState = GameState.Play;
        }
    }



    void Update() {
        switch (gameState) {
        case GameState.Play:
            RunPlayState();
            break;
        default:
            break;
        }
    }

    void OnDestroy() {
        // A SingletonException from Release is swallowed so teardown does not stop partway.
        try {
            MaterialManager.Instance.Release("Castle");
            MaterialManager.Instance.Release("Straight");
            MaterialManager.Instance.Release("Cross");
            MaterialManager.Instance.Release("L1Junction");
            MaterialManager.Instance.Release("L2Junction");
            MaterialManager.Instance.Release("TJunction");
        } catch (SingletonException) {}
    }

    /// <summary>
    /// The order matters. Input runs first so this frame's rotation shows in UpdateView, and the
    /// end check runs last so it sees timers already decreased this frame.
    /// </summary>
    private void RunPlayState() {
        ExecuteInput();

        UpdateView();
        UpdateAlien();

        PlayTimeSE();

        if (IsCountTime) {
            // When the turn timer runs out, the chain is cleared: particles stop, and a scored
            // route plays its sound. ResetLost returning true means a new chain formed, which
            // restarts the loop sound and combo effects.
            if (puzzleService.DecreaseTurnTime(Time.deltaTime)) {
                StopChainParticle();

                if (puzzleService.HasRoute()) {
                    SoundManager.Instance.PlaySE("se_syoumetu", 1.3f);
                    SoundManager.Instance.StopLoopSE();
                }

                if (puzzleService.ResetLost()) {
                    SoundManager.Instance.PlayLoopSE("se_tunagarichu");
                    SoundManager.Instance.PlaySE(GetChainSEName(puzzleService.GetCombo()), 1.0f);
                    comboController.PlayAnimation();
                    PlayChainParticle();
                }
                // Only panels in Lost or LostChain state are snapped to their type's orientation;
                // the others keep their queued rotations.
                ResetLostPanelRotate();
            }

            puzzleService.DecreaseGameTime(Time.deltaTime);
        }

        // The round ends only when game time and turn time are both spent and no panel is lost or
        // appearing.
        if (IsEndGame()) {
            if (countDownIE != null) {
                StopCoroutine(countDownIE);
            }

            List<AlienObtainData> obtain = new List<AlienObtainData>();
            // Only aliens the AppManager does not yet hold are registered and listed for the
            // obtain popup. Each AlienType value indexes alienSprites.
            foreach (var alien in puzzleService.GetObtainAlien()) {
                if (!SingletonBase<AppManager>.Instance.HasAlien(alien)) {
                    SingletonBase<AppManager>.Instance.RegisterAlien(alien);

                    AlienObtainData data = new AlienObtainData();
                    data.type = alien;
                    data.sprite = alienSprites[(int)alien];
                    obtain.Add(data);
                }
            }

            int score = puzzleService.GetScore();
            int bonusParam = SingletonBase<AppManager>.Instance.GetAlienBonus();
            // bonusParam is a percentage. For example, score 1000 with bonusParam 130 becomes
            // FloorToInt(1000 * 1.3) = 1300.
            puzzleService.SetScore(Mathf.FloorToInt(score * (bonusParam * 0.01f)));
            AlienBonus lv = AlienBonus.LV1;

            // Level bands are 20 wide starting at 120: below 120 stays LV1, 130 gives LV2, and 200
            // or more gives LV6.
            if (bonusParam < 120) {
                lv = AlienBonus.LV1;
            } else if (bonusParam < 140) {
                lv = AlienBonus.LV2;
            } else if (bonusParam < 160) {
                lv = AlienBonus.LV3;
            } else if (bonusParam < 180) {
                lv = AlienBonus.LV4;
            } else if (bonusParam < 200) {
                lv = AlienBonus.LV5;
            } else {
                lv = AlienBonus.LV6;
            }

            int highScore = 0;
            bool isHighScore = false;
            // With no stored high score, the current score is saved and shown as a new high score.
            // Otherwise the stored value is parsed, and a failed parse leaves highScore at 0.
            if (!PrefsUtility.ExistKey(AppSetting.HighScoreKey)) {
                PrefsUtility.SaveCipher(AppSetting.HighScoreKey, puzzleService.GetScore().ToString());
                highScore = puzzleService.GetScore();
                isHighScore = true;
            } else {
                int.TryParse(PrefsUtility.LoadCipher(AppSetting.HighScoreKey), out highScore);
                if (puzzleService.GetScore() > highScore) {
                    highScore = puzzleService.GetScore();
                    isHighScore = true;
                    PrefsUtility.SaveCipher(AppSetting.HighScoreKey, puzzleService.GetScore().ToString());
                }
            }

            resultPopup.Open(
                puzzleService.GetMaxLost(),
                puzzleService.GetMaxCombo(),
                puzzleService.GetAlien(),
                puzzleService.GetScore(),
                highScore,
                isHighScore,
                lv,
                obtain
            );
            SoundManager.Instance.PlaySE("se_voice_syuryo", 1.0f);

            // Leaving Play stops RunPlayState from being called, so this block runs once per
            // round.
            gameState = GameState.Finish;
        }
    }

    /// <summary>
    /// Starts the warning once, when game time first reaches 5 seconds or less. The coroutine then
    /// plays a tick every second until the end check stops it.
    /// </summary>
    private void PlayTimeSE() {
        if (countDownIE != null) {
            return;
        }

        if (puzzleService.GetGameTime() <= 5f) {
            SoundManager.Instance.PlaySE("se_voice_5s", 1.0f);

            this.timeAlert.gameObject.SetActive(true);
            timeAlert.Play("Home_Alert_Time", 0, 0f);

            countDownIE = this.StartCoroutine(PlayTimeSEIE());
        }
    }

    private IEnumerator PlayTimeSEIE() {
        while (true) {
            yield return new WaitForSeconds(1f);
            SoundManager.Instance.PlaySE("se_countdown", 1.0f);
        }
    }

    private void ExecuteInput() {
        var type = GetInputType();
        if (type == InputType.None) {
            return;
        }

        // Down on a cell arms the press and starts the timers. A drag rotates only once per press,
        // because the Drag case requires the previous phase to be Down and then records Drag. Up
        // rotates or resets only if no drag happened, then clears the press.
        switch (type) {
        case InputType.Down:
            var tap = GetTapMass();
            if (tap != null) {
                saveMass = tap;
                tapDownPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                IsCountTime = true;
            }
            inputTypeAgo = InputType.Down;
            break;
        case InputType.Drag:
            if (saveMass != null && inputTypeAgo == InputType.Down) {
                InputDrag();
                inputTypeAgo = InputType.Drag;
            }
            break;
        case InputType.Up:
            if (saveMass != null && inputTypeAgo != InputType.Drag) {
                InputUp();
            }
            tapDownPos = null;
            saveMass = null;
            inputTypeAgo = InputType.None;
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// Button edges take priority. A held button counts as Drag only while a press is armed and
    /// IsDragInput agrees.
    /// </summary>
    private InputType GetInputType() {
        if (Input.GetMouseButtonDown(0)) {
            return InputType.Down;
        } else if (Input.GetMouseButtonUp(0)) {
            return InputType.Up;
        } else if (tapDownPos != null && IsDragInput()) {
            return InputType.Drag;
        } else {
            return InputType.None;
        }
    }

    /// <summary>
    /// Once a drag is recognised it stays a drag. Before that, the pointer must move more than 0.5
    /// world units from the press point.
    /// </summary>
    private bool IsDragInput() {
        if (inputTypeAgo == InputType.Drag) {
            return true;
        }

        var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        return Vector2.Distance(worldPos, tapDownPos.Value) > 0.5f;
    }

    private void InputDrag() {
        if (puzzleService.CanRotate(saveMass.Value)) {
            SoundManager.Instance.PlaySE("se_kaiten", 1.0f);
            var worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var type = RotateType.Right;
            // Direction comes only from horizontal motion: ending left of the press point rotates
            // Left, and anything else rotates Right.
            if (tapDownPos.Value.x > worldPos.x) {
                type = RotateType.Left;
            }

            // Rotate returning true means the move formed a chain, which starts the loop sound and
            // combo effects. The panel's view rotation is queued either way.
            if (puzzleService.Rotate(saveMass.Value, type)) {
                SoundManager.Instance.PlayLoopSE("se_tunagarichu");
                SoundManager.Instance.PlaySE(GetChainSEName(puzzleService.GetCombo()), 1.0f);
                comboController.PlayAnimation();
                PlayChainParticle();
            }
            Rotate(saveMass.Value.x, saveMass.Value.y, type);
        }
    }

    private void InputUp() {
        // Tapping a castle ends the current chain through ResetContinue. True means a new chain
        // continues; false stops the loop sound. All panels are then snapped to their type
        // orientation.
        if (puzzleService.IsCastle(saveMass.Value)) {
            StopChainParticle();
            if (puzzleService.ResetContinue()) {             
                SoundManager.Instance.PlaySE(GetChainSEName(puzzleService.GetCombo()), 1.0f);
                comboController.PlayAnimation();
                PlayChainParticle();
                SoundManager.Instance.PlaySE("se_syoumetu", 1.3f);
            } else {
                SoundManager.Instance.StopLoopSE();
            }
            ResetAllPanelRotate();
        } else if (puzzleService.CanRotate(saveMass.Value)) {
            SoundManager.Instance.PlaySE("se_kaiten", 1.0f);
            if (puzzleService.Rotate(saveMass.Value, RotateType.Right)) {
                SoundManager.Instance.PlayLoopSE("se_tunagarichu");
                SoundManager.Instance.PlaySE(GetChainSEName(puzzleService.GetCombo()), 1.0f);
                PlayChainParticle();
                comboController.PlayAnimation();
            }
            Rotate(saveMass.Value.x, saveMass.Value.y, RotateType.Right);
        }
    }

    private void UpdateView() {
        UpdateBlend();

        UpdatePanel();

        scoreController.Send(puzzleService.GetScore());
        timeController.Set(puzzleService.GetGameTime());
        comboController.Set(puzzleService.GetCombo(), puzzleService.GetTurnTime());
    }

    private void UpdateBlend() {
        // Pulse speed rises as turn time runs out: 8 per second at 1 second or less, 3.5 up to
        // ConEffectHighTime, and 1 otherwise. For example, at speed 8 a 0.02-second frame moves
        // the value by 0.16.
        float value = puzzleService.GetTurnTime();
        float speed = 0f;
        if(value <= 1f) {
            speed = 8f;
        } else if(value <= PuzzleSetting.ConEffectHighTime) {
            speed = 3.5f;
        } else {
            speed = 1f;
        }
        
        blendValue += Time.deltaTime * speed * blendSign;
        blendValue = Mathf.Clamp(blendValue, 0, 0.5f);

        // The sign flips on reaching either bound, so the value ping-pongs within [0, 0.5].
        if(blendValue <= 0 || blendValue >= 0.5f) {
            blendSign *= -1f;
        }
    }

    /// <summary>
    /// Waiting on ExistLostOrAppear lets lost or appearing panels finish before the round closes.
    /// </summary>
    private bool IsEndGame() {
        return puzzleService.GetGameTime() <= 0f 
            && puzzleService.GetTurnTime() <= 0f
            && !puzzleService.ExistLostOrAppear();
    }

    /// <summary>
    /// Returns the cell hit by a ray from the mouse. It returns null when nothing is hit, the
    /// object is not tagged Mass, or its name is not an integer.
    /// </summary>
    private MassData? GetTapMass() {
        RaycastHit hit;
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit)) {
            if (hit.transform.tag != "Mass") {
                return null;
            }
            int index;
            if (!int.TryParse(hit.transform.name, out index)) {
                return null;
            }

            // Child names are x + y * 5, so "13" gives y = 2 and x = 3.
            int y = index / 5;
            int x = index - y * 5;

            return new MassData(x, y);
        } else {
            return null;
        }
    }

    private void UpdatePanel() {
        // isNoTemp is true when no panel is lost or appearing. Only Chain panels get the pulse
        // value; the others are drawn with 0.
        bool isNoTemp = !puzzleService.ExistLostOrAppear();
        for (int y = 0; y < 5; y++) {
            for (int x = 0; x < 5; x++) {
                var data = puzzleService.GetPanelData(x, y);
                var ctrl = panelList[y][x];

                if (data.state == PanelState.Chain) {
                    ctrl.UpdateView(data, blendValue, isNoTemp);
                } else {
                    ctrl.UpdateView(data, 0f, isNoTemp);
                }
            }
        }
    }

    private void UpdateAlien() {
        // Each stack entry goes through two steps. While Prepare, it gets a spawned alien and
        // becomes Complete. Once Complete and its panel is chained, the alien walks the entry's
        // path, and the entry, dictionary key and state are cleared.
        var stackList = puzzleService.GetAlienStack();

        if (stackList == null || stackList.Count <= 0) {
            return;
        }

        for (int i = 0; i < stackList.Count; i++) {
            var mass = stackList[i].mass;
            var data = puzzleService.GetPanelData(mass.x, mass.y);

            if (data.alien == AlienState.Prepare) {
                var worldPos = panelList[mass.y][mass.x].transform.position;
                var ctrl = InstantiateAlien(stackList[i].alien, worldPos);
                ctrl.destroyCallBack = () => { oneSelfAnimator.Play("Swing"); };

                SoundManager.Instance.PlaySE("se_uchujin_spawn", 1f);

                data.alien = AlienState.Complete;
                // Dictionary.Add throws if this mass already has an entry.
                alien.Add(mass, ctrl);
            } else if (data.alien == AlienState.Complete && data.state == PanelState.Chain) {
                if (alien.ContainsKey(mass)) {
                    alien[mass].Move(ConvertToVector(stackList[i].path));
                    alien.Remove(mass);
                    stackList.Remove(stackList[i]);
                    data.alien = AlienState.None;
                }
            }
        }
    }

    /// <summary>
    /// Common-rarity aliens get no rarity overlay; other rarities index raritySprites by their enum
    /// value.
    /// </summary>
    private AlienController InstantiateAlien(AlienType type, Vector3 pos) {
        var mData = PanelUtility.GetAlienMData(type);
        var ctrl = Instantiate(alienPrefab, pos, Quaternion.identity) as AlienController;

        Sprite rareSprite = null;
        if (mData.rarity != AlienRarity.C) {
            rareSprite = raritySprites[(int)mData.rarity];
        }

        ctrl.ChangeSprite(alienSprites[(int)type], rareSprite);

        return ctrl;
    }

    private List<AlienVector> ConvertToVector(List<AlienPath> path) {
        var result = new List<AlienVector>();
        for (int i = 0; i < path.Count; i++) {
            var d = path[i];
            var ctrl = panelList[d.massData.y][d.massData.x];
            float x = ctrl.transform.position.x;
            float y = ctrl.transform.position.y;

            // Each path point is moved 0.93 world units from the panel's centre toward the named
            // side. For example, a panel at x = 2 with Pivot.Left gives x = 1.07. Other pivots
            // keep the centre.
            switch (d.pivot) {
            case AlienPath.Pivot.Left:
                x -= 0.93f;
                break;
            case AlienPath.Pivot.Right:
                x += 0.93f;
                break;
            case AlienPath.Pivot.Bottom:
                y -= 0.93f;
                break;
            case AlienPath.Pivot.Top:
                y += 0.93f;
                break;
            default:
                break;
            }

            var data = new AlienVector();
            data.pos = new Vector3(x, y, 0f);
            data.rotate = d.rotate;
            result.Add(data);
        }

        return result;
    }

    /// <summary>
    /// Snaps every panel to the orientation of its current type; called at start and after a castle
    /// tap.
    /// </summary>
    private void ResetAllPanelRotate() {
        for (int y = 0; y < 5; y++) {
            for (int x = 0; x < 5; x++) {
                var data = puzzleService.GetPanelData(x, y);
                Rotate(x, y, data.type);
            }
        }
    }

    private void ResetLostPanelRotate() {
        for (int y = 0; y < 5; y++) {
            for (int x = 0; x < 5; x++) {
                var data = puzzleService.GetPanelData(x, y);
                if (data.state == PanelState.Lost 
                    || data.state == PanelState.LostChain) {
                    Rotate(x, y, data.type);
                }
            }
        }
    }

    /// <summary>
    /// There are two overloads: a RotateType step is queued on the panel, while a PanelType sets
    /// its orientation directly.
    /// </summary>
    private void Rotate(int x, int y, RotateType type) {
        var ctrl = panelList[y][x];
        ctrl.RotateQueue(type);
    }

    private void Rotate(int x, int y, PanelType type) {
        var ctrl = panelList[y][x];
        ctrl.Rotate(type);
    }

    /// <summary>
    /// Only panels in Chain, AppearChain or LostChain state emit particles, whereas
    /// StopChainParticle clears all 25.
    /// </summary>
    private void PlayChainParticle() {
        for (int y = 0; y < 5; y++) {
            for (int x = 0; x < 5; x++) {
                var data = puzzleService.GetPanelData(x, y);
                if (data.state == PanelState.Chain 
                    || data.state == PanelState.AppearChain
                    || data.state == PanelState.LostChain) {
                    var ctrl = panelList[y][x];
                    ctrl.PlayConnectParticle();
                }
            }
        }        
    }

    private void StopChainParticle() {
        for (int y = 0; y < 5; y++) {
            for (int x = 0; x < 5; x++) {
                var ctrl = panelList[y][x];
                ctrl.StopConnectParticle();
            }
        }
    }


    /// <summary>
    /// Combos 1 to 7 each have their own sound, and 8 or more share the last one. A combo of 0 or
    /// less throws PuzzleException, so callers use this only after a chain has formed.
    /// </summary>
    private string GetChainSEName(int combo) {
        if (combo <= 0) {
            throw new PuzzleException();
        }

        switch (combo) {
        case 1: return "se_rensa_a";
        case 2: return "se_rensa_b";
        case 3: return "se_rensa_c";
        case 4: return "se_rensa_d";
        case 5: return "se_rensa_e";
        case 6: return "se_rensa_f";
        case 7: return "se_rensa_g";
        default: return "se_rensa_h";
        }
    }
}
}
