/*
 * Contract for player data: life that recovers over time and is saved to storage, owned aliens
 * with their saved flags, the alien bonus, map completion and a full reset.
 */
namespace Panel
{
    /// <summary>
    /// ユーザーサービスインターフェース
    /// </summary>
    public interface IUserService
    {
        int GetCurrentLife();
        void UpdateLifeInMemory();
        void RecoveryLife(int amount);
        void ConsumeLife(int amount);
        void SaveLifeInStorage();
        void SaveAlienInStorage();
        void SaveAlienInStorage(AlienUData data);
        int GetRecoverySecond();
        bool HasAlien(AlienType type);
        void RegisterAlien(AlienType type);
        AlienUData GetAlienUData(AlienType type);
        int GetAlienBonus();
        void ResetUserData();
        void MapComplete();
    }
}
