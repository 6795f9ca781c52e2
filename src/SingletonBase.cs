/*
 * Lazy singleton base for MonoBehaviours. The first read of Instance creates a new GameObject
 * holding T and keeps it across scene loads; if a T already exists in the scene, it adopts that
 * one instead. The instance and the quitting flag are static per closed type, so each derived
 * manager has its own pair. After that type's component receives OnApplicationQuit, Instance
 * throws from then on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

namespace Panel
{
    /// <summary>
    /// シングルトンの基底クラス
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class SingletonBase<T> : MonoBehaviour where T : Component
    {
        

        protected SingletonBase() { }

        /// <summary>
        /// インスタンス
        /// </summary>
        private static T instance;

        /// <summary>
        /// アプリケーションが終了処理中
        /// </summary>
        private static bool applicationIsQuitting = false;

        /// <summary>
        /// インスタンス
        /// </summary>
        public static T Instance
        {
            get
            {
                if(applicationIsQuitting)
                {
                    throw new SingletonException();
                }

                // インスタンスがない場合は生成
                if (instance == null)
                {
                    // Unity's null check also treats a destroyed instance as null, so a destroyed
                    // singleton is replaced on the next read. Creation refuses when a T is already
                    // in the scene, and the catch then uses that existing object, which is not
                    // marked here to survive scene loads.
                    try
                    {
                        CreateSingletonInstance();
                    }
                    catch(SingletonException)
                    {
                        instance = GameObject.FindObjectOfType<T>();
                    }

                }

                return instance;
            }
        }

        /// <summary>
        /// シングルトンインスタンス生成
        /// </summary>
        public static void CreateSingletonInstance()
        {
            // シーンに存在する場合はエラー
            if (ExistsSingletonObject())
            {
                throw new SingletonException("シングルトンが既にシーンに存在します");
            }

            // オブジェクト生成
            GameObject singleton = new GameObject("[Singleton]" + typeof(T).Name);
            // AddComponent runs the new component's Awake at once, so its services exist before
            // Instance returns.
            instance = singleton.AddComponent<T>();
            DontDestroyOnLoad(singleton);
        }

        /// <summary>
        /// 既にシングルトンのオブジェクトが存在しているか
        /// </summary>
        /// <returns>存在していたらTrue</returns>
        private static bool ExistsSingletonObject()
        {
            return GameObject.FindObjectOfType<T>() != null;
        }

        /// <summary>
        /// アプリケーションが停止したとき
        /// </summary>
        private void OnApplicationQuit()
        {
            applicationIsQuitting = true;
        }
    }
}
