/*
 * Builds the runtime logic for an achievement set from its definition. CreateFromFile looks the
 * def up by name in SyderRetroDef. CreateFromDef initializes the def and then the logic. The
 * logic's Initialize sets up its base state, builds the attributes group from the def and
 * registers the object with ApplicationManager.Run. The Update override adds nothing beyond the
 * base call, and ignorePause is always false.
 */
namespace SyderRetro
{
    public class AchievementLogic : StateScriptableObjectLogic, IAttributable, IGenericLogicShip, telvaTro.Processes.IProcess
    {
        public AttributesGroupLogic attributes;

        public static AchievementLogic CreateFromFile(string fileName)
        {
            var def = SyderRetroDef.Self.GetAchievementDef(fileName);
            return CreateFromDef(def);
        }

        public static AchievementLogic CreateFromDef(AchievementDef def)
        {
            var logic = new AchievementLogic();
            logic.Def = def;
            // The def is initialized before the logic, because the logic's Initialize reads
            // achievementDef.attributes.
            logic.Def.Initialize();
            logic.Initialize();
            return logic;
        }

        public AchievementDef achievementDef
        {
            get
            {
                // The cast throws if Def holds another definition type.
                return (AchievementDef)Def;
            }
        }
        
        public override void Initialize()
        {
            base.Initialize();
            SetUpAttributes();
            ApplicationManager.Run(this);
        }
        
        
        public override void Update()
        {
            base.Update();
        }
        
        public void SetUpAttributes()
        {
            attributes = AttributesGroupLogic.CreateFromDef(achievementDef.attributes);
        }

        public bool ignorePause
        {
            get
            {
                return false;
            }
        }
    }
}
