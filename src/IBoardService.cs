/*
 * Board contract that reaches a cell by MassData, by x and y, or by panel ID, with most operations
 * offered as matching overloads. It covers reading and placing panels, finding a panel's cell or
 * the castle's cell, bounds checks and rotation. It also clears connections and queries lost cells
 * and alien-appear cells.
 */
using System.Collections.Generic;

namespace Panel
{
    /// <summary>
    /// 盤面サービスインターフェース
    /// </summary>
    public interface IBoardService
    {
        PanelData GetPanelData(MassData massData);
        PanelData GetPanelData(int x, int y);
        PanelData GetPanelData(int panelID);
        void SetPanelData(MassData massData, PanelData panelData);
        void SetPanelData(int x, int y, PanelData panelData);
        MassData GetMassID(int panelID);
        MassData GetCastleMassID();
        bool IsInBoard(MassData mass);
        bool IsInBoard(int x, int y);
        void Rotate(MassData massData, RotateType rotate);
        void Rotate(int x, int y, RotateType rotate);
        void ResetConnect();
        bool ExistLostOrAppear();
        List<MassData> GetAlienAppearMass();
    }
}
