/*
 * Contract for one puzzle session: it reads panels, timers, score, combos, lost and alien counts,
 * and obtained aliens, while Chain and Rotate advance play and report success as a bool. Rotation
 * works by MassData or by x and y, and CanRotate, HasRoute and ExistLostOrAppear query the board
 * state.
 */
using System.Collections.Generic;

namespace Panel
{
    /// <summary>
    /// パズルサービスインターフェース
    /// </summary>
    public interface IPuzzleService
    {
        PanelData GetPanelData(int x, int y);
        float GetGameTime();
        float GetTurnTime();
        int GetScore();
        int GetCombo();
        int GetMaxCombo();
        int GetMaxLost();
        int GetAlien();
        bool Chain();
        bool Rotate(MassData mass, RotateType rotate);
        bool Rotate(int x, int y, RotateType rotate);
        bool ResetContinue();
        bool ResetLost();
        bool DecreaseTurnTime(float time);
        void DecreaseGameTime(float time);
        void SetScore(int score);
        void SetCombo(int combo);
        bool CanRotate(MassData mass);
        bool ExistLostOrAppear();
        ConEffectState GetConEffectState();
        bool HasRoute();
        string DebugText();
        HashSet<AlienType> GetObtainAlien();
    }
}
