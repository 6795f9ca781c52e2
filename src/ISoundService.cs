/*
 * Contract for sound playback: one background track with play, pause and stop, plus one-shot
 * effects with a volume and a single looping effect.
 */
namespace Panel
{
    /// <summary>
    /// サウンドサービスインターフェース
    /// </summary>
    public interface ISoundService
    {
        void PlayBGM(string fileName);
        void PauseBGM(bool isPause);
        void StopBGM();
        string GetCurrenBGM();
        bool IsPlayingBGM();
        void PlaySE(string fileName, float volume = 1f);
        void StopSE(string fileName);
        void PlayLoopSE(string fileName);
        void StopLoopSE();
    }
}
