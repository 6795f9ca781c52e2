/*
 * Game phases: tutorial, play, finish and a debug state, numbered from zero.
 */
namespace Panel
{
    /// <summary>
    /// ゲームの状態
    /// </summary>
    public enum GameState
    {
        Tutorial = 0,
        Play = 1,
        Finish = 2,
        Debug = 3,
    }
}
