/*
 * Contract for scene switching that also tracks the current and previous scene and gives a frame
 * rate for each scene.
 */
namespace Panel
{
    /// <summary>
    /// シーンサービスインターフェース
    /// </summary>
    public interface ISceneService
    {
        SceneType GetCurrentScene();
        SceneType GetAgoScene();
        bool IsCurrentScene(SceneType sceneType);
        void Transition(SceneType sceneType);
        int GetFPS(SceneType sceneType);
    }
}
