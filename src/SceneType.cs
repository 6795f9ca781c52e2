/*
 * Scenes the app switches between, numbered from None at zero up to Map at six.
 */
namespace Panel
{
    /// <summary>
    /// シーンの種類
    /// </summary>
    public enum SceneType
    {
        None = 0,
        Boot = 1,
        Title = 2,
        Home = 3,
        InGame = 4,
        Retry = 5,
        Map = 6,
    }
}
