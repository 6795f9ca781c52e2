using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Panel
{
    /// <summary>
    /// シーン遷移サービス
    /// </summary>
    public class SceneService : ISceneService
    {
        /// <summary>
        /// 現在のシーン
        /// </summary>
        private SceneType currentScene;

        /// <summary>
        /// 一つ前のシーン
        /// </summary>
        private SceneType agoScene = SceneType.None;

        /// <summary>
        /// 初期化
        /// </summary>
        public SceneService()
        {
            // The first scene is the one the app was started in, found by its name.
            if (!Enum.TryParse(SceneManager.GetActiveScene().name, out currentScene))
            {
                currentScene = SceneType.None;
            }
        }

        public SceneType GetCurrentScene()
        {
            return currentScene;
        }

        public SceneType GetAgoScene()
        {
            return agoScene;
        }

        public bool IsCurrentScene(SceneType sceneType)
        {
            return currentScene == sceneType;
        }

        /// <summary>
        /// シーン遷移
        /// </summary>
        /// <param name="sceneType">次のシーン</param>
        public void Transition(SceneType sceneType)
        {
            agoScene = currentScene;
            currentScene = sceneType;
            Application.targetFrameRate = GetFPS(sceneType);
            SceneManager.LoadScene(sceneType.ToString());
        }

        /// <summary>
        /// シーンのFPS(どのシーンも60)
        /// </summary>
        public int GetFPS(SceneType sceneType)
        {
            return 60;
        }
    }
}
