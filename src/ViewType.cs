/*
 * View kinds numbered from None at zero up to Launch at six.
 */
namespace Panel
{
    /// <summary>
    /// ビューの種類
    /// </summary>
    public enum ViewType
    {
        None = 0,
        Title = 1,
        Home = 2,
        InGame = 3,
        Retry = 4,
        Map = 5,
        Launch = 6,
    }
}
