/*
 * Tutorial action of type handSkill. It adds an integer SkillTypeId from "skillTypeId" to the base
 * fields and reports TutorialItemActionsType.HandSkill.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsHandSkill : TutorialItemActions
    {
        public readonly int SkillTypeId;
    
        public TutorialItemActionsHandSkill(JSONNode config) : base(config)
        {
            SkillTypeId = config["skillTypeId"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.HandSkill;
        }
    }
}
