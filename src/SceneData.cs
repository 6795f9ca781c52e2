using System.Collections.Generic;

namespace Panel
{
    /// <summary>
    /// ビューとシーンの対応
    /// </summary>
    public static class SceneData
    {
        /// <summary>
        /// Each view lives in the scene of the same name.
        /// </summary>
        public static readonly Dictionary<ViewType, SceneType> View = new Dictionary<ViewType, SceneType>()
        {
            { ViewType.Title, SceneType.Title },
            { ViewType.Home, SceneType.Home },
            { ViewType.InGame, SceneType.InGame },
            { ViewType.Retry, SceneType.Retry },
            { ViewType.Map, SceneType.Map },
        };
    }
}
