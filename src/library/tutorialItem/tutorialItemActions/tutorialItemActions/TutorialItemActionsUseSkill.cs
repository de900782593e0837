/*
 * Tutorial action of type useSkill. It adds an integer SkillId from "skillId" to the base fields
 * and reports TutorialItemActionsType.UseSkill.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsUseSkill : TutorialItemActions
    {
        public readonly int SkillId;
        
        public TutorialItemActionsUseSkill(JSONNode config) : base(config)
        {
            SkillId = config["skillId"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.UseSkill;
        }
    }
}
