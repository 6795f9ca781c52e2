/*
 * Singleton front for material assets that forwards loading, lookup and release by path to a
 * MaterialService created in Awake. When SingletonBase.Instance adds the component at run time,
 * Unity runs Awake inside AddComponent, so the service exists before any call arrives.
 */
using UnityEngine;

namespace Panel
{
    public class MaterialManager : SingletonBase<MaterialManager>
    {
        private MaterialService materialService;

        private void Awake()
        {
            //素材サービス生成
            materialService = new MaterialService();
        }

        /// <summary>
        /// 素材読み込み
        /// </summary>
        /// <param name="fileName">素材のパス</param>
        public void Load(string fileName)
        {
            materialService.Load(fileName);
        }

        /// <summary>
        /// 素材取得
        /// </summary>
        /// <param name="fileName">取得対象の素材のパス</param>
        /// <returns>素材</returns>
        public Material Get(string fileName)
        {
            return materialService.Get(fileName);
        }

        /// <summary>
        /// 素材リリース
        /// </summary>
        /// <param name="fileName">リリース対象の素材のパス</param>
        public void Release(string fileName)
        {
            materialService.Release(fileName);
        }

        /// <summary>
        /// 全ての素材をリリース
        /// </summary>
        public void ReleaseAll()
        {
            materialService.ReleaseAll();
        }
    }
}
