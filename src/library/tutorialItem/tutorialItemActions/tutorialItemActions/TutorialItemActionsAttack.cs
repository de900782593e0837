/*
 * Attack tutorial action. It reads two integer ids, attacker and target, from "attackerId" and
 * "targetId" on top of the base fields, and reports TutorialItemActionsType.Attack.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsAttack : TutorialItemActions
    {
        public readonly int AttackerId;
        public readonly int TargetId;
    
        public TutorialItemActionsAttack(JSONNode config) : base(config)
        {
            AttackerId = config["attackerId"].AsInt;
            TargetId = config["targetId"].AsInt;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Attack;
        }
    }
}
