/*
 * Singleton manager that owns a scene service and a user service, both created in Awake, and
 * exposes them through one entry point. Every frame, Update lets the user service recover life
 * over time. Transition starts a coroutine that builds a fade canvas as a child of this manager
 * and darkens it to opaque black. It then switches the scene through the scene service, fades back
 * to clear and destroys the canvas. The remaining public methods pass life, recovery-time and
 * alien-collection calls straight to the user service.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Panel
{
    public class AppManager : SingletonBase<AppManager>
    {
        /// <summary>
        /// シーン遷移サービス
        /// </summary>
        private ISceneService sceneService;

        /// <summary>
        /// ユーザーサービス
        /// </summary>
        private IUserService userService;

        /// <summary>
        /// 初期化
        /// </summary>
        private void Awake()
        {
            //シーンサービス生成
            sceneService = new SceneService();

            //ユーザーサービス生成
            userService = new UserService();
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            //ライフのメモリ更新
            userService.UpdateLifeInMemory();
        }

        /// <summary>
        /// シーン遷移
        /// </summary>
        /// <param name="nextScene">次のシーン</param>
        public void Transition(SceneType nextScene)
        {
            // Each call starts its own coroutine, so two calls during one fade run two fades and
            // two scene switches.
            StartCoroutine(FadeTransition(nextScene));
        }

        /// <summary>
        /// フェードトランジション
        /// </summary>
        /// <param name="nextScene">次のシーン</param>
        /// <returns>コルーチン</returns>
        private IEnumerator FadeTransition(SceneType nextScene)
        {
            Image image = CreateFadeObject();

            float alpha = 0f;

            while (alpha < 1f)
            {
                // Alpha climbs by twice the frame time, so the fade lasts about half a second: at
                // 60 frames per second each step adds about 0.033 and full opacity comes after
                // roughly 30 frames.
                alpha += Time.deltaTime * 2f;
                // Clamping stops at exactly 1, which ends the loop on a fully opaque frame.
                alpha = Mathf.Clamp01(alpha);
                image.color = new Color(0f, 0f, 0f, alpha);
                yield return null;
            }

            // The scene changes only once the screen is fully black, so the switch itself is
            // hidden.
            sceneService.Transition(nextScene);

            // Fading back uses the same rate, about half a second, after the switch.
            while (alpha > 0f)
            {
                alpha -= Time.deltaTime * 2f;
                alpha = Mathf.Clamp01(alpha);
                image.color = new Color(0f, 0f, 0f, alpha);
                yield return null;
            }

            // Removes the fade object, taken as the Image's parent, once alpha is back to zero.
            Destroy(image.transform.parent.gameObject);
        }

        /// <summary>
        /// フェードキャンバス生成
        /// </summary>
        /// <returns></returns>
        private Image CreateFadeObject()
        {
            // Loads the fade prefab from a Resources folder and places one copy at the origin.
            var source = Resources.Load("Prefabs/Other/Fade");
            GameObject instance = Instantiate(source, Vector3.zero, Quaternion.identity) as GameObject;

            Image image = instance.GetComponentInChildren<Image>();

            // A prefab with no Image anywhere under it is rejected with a SingletonException
            // before it is parented.
            if (image == null)
            {
                throw new SingletonException();
            }


            // Parenting under the manager ties the fade canvas's lifetime to the manager, letting
            // it survive the scene switch whenever the manager does.
            instance.transform.SetParent(this.transform);
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;

            RectTransform r = image.GetComponent<RectTransform>();
            // Zero offsets put the Image's edges on its anchors, so with stretched anchors it
            // covers the whole canvas.
            r.offsetMin = Vector2.zero;
            r.offsetMax = Vector2.zero;

            return image;
        }

        /// <summary>
        /// 今のシーンを取得
        /// </summary>
        /// <returns>現在のシーン</returns>
        public SceneType GetCurrentScene()
        {
            return sceneService.GetCurrentScene();
        }

        /// <summary>
        /// 一つ前のシーン
        /// </summary>
        /// <returns>一つ前のシーン</returns>
        public SceneType GetAgoScene()
        {
            return sceneService.GetAgoScene();
        }


        /// <summary>
        /// ライフ取得
        /// </summary>
        /// <returns>ライフ</returns>
        public int GetLife()
        {
            return userService.GetCurrentLife();
        }

        /// <summary>
        /// ライフ回復
        /// </summary>
        /// <param name="amount">回復量</param>
        public void RecoveryLife(int amount)
        {
            // The user service clamps the result to the maximum life and saves it at once.
            userService.RecoveryLife(amount);
        }

        /// <summary>
        /// ライフを消費
        /// </summary>
        /// <param name="amount">消費量</param>
        public void ConsumeLife(int amount)
        {
            // Consumption is clamped at zero rather than refused.
            userService.ConsumeLife(amount);
        }

        /// <summary>
        /// 回復秒取得
        /// </summary>
        /// <returns>回復にかかる秒数</returns>
        public int GetRecoverySecond()
        {
            // Returns zero at full life; otherwise it returns the seconds left until the next
            // single life point.
            return userService.GetRecoverySecond();
        }


        /// <summary>
        /// エイリアン存在確認
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        /// <returns>エイリアン存在</returns>
        public bool HasAlien(AlienType type)
        {
            return userService.HasAlien(type);
        }


        /// <summary>
        /// エイリアン登録
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        public void RegisterAlien(AlienType type)
        {
            // Throws ArgumentException if the alien is already owned, so check HasAlien first.
            userService.RegisterAlien(type);
        }

        /// <summary>
        /// エイリアンのプレイヤーデータ
        /// </summary>
        /// <param name="type">エイリアンの種類</param>
        /// <returns>エイリアンのプレイヤーデータ</returns>
        public AlienUData GetAlienUData(AlienType type)
        {
            return userService.GetAlienUData(type);
        }

        /// <summary>
        /// エイリアンのプレイヤーデータ保存
        /// </summary>
        /// <param name="data">エイリアンのプレイヤーデータ</param>
        public void SaveAlienData(AlienUData data)
        {
            // Writes only the new flag under the alien's key; ownership itself is the presence of
            // that key.
            userService.SaveAlienInStorage(data);
        }
        

        /// <summary>
        /// ユーザーデータリセット
        /// </summary>
        public void ResetUserData()
        {
            // Deletes every stored preference, not only user data, then saves a fresh user
            // record's life and time.
            userService.ResetUserData();
        }

        /// <summary>
        /// マップクリア
        /// </summary>
        public void MapComplete()
        {
            // Grants every alien kind that is not yet owned.
            userService.MapComplete();
        }

        /// <summary>
        /// ボーナス値取得
        /// </summary>
        /// <returns>ボーナス</returns>
        public int GetAlienBonus()
        {
            // Base value of 100 plus the master bonus of each owned alien.
            return userService.GetAlienBonus();
        }
    }
}
