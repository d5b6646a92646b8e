/*
 * A lazily created singleton that holds the global and per-level achievement logic, both built
 * from definitions named "GlobalAchievements" and "LevelAchievements". Each StartLevel call
 * replaces the level logic without stopping the previous one. StopLevel stops only the latest one,
 * and nothing here stops the global logic.
 */
namespace SyderRetro
{
    public class AchievementsManager
    {
        private static AchievementsManager _instance;

        AchievementLogic globalAchievements;
        AchievementLogic levelAchievemenets;

        public static AchievementsManager Self
        {
            get
            {
                if (_instance == null) _instance = new AchievementsManager();
                return _instance;
            }
        }

        public void StartGlobal()
        {
            globalAchievements = AchievementLogic.CreateFromFile("GlobalAchievements");
        }

        public void StartLevel()
        {
            levelAchievemenets = AchievementLogic.CreateFromFile("LevelAchievements");
        }

        public void StopLevel()
        {
            ApplicationManager.Stop(levelAchievemenets);
        }
    }
}
