/*
 * Dialogue tutorial action. It holds a text key, an NPC key and a Left flag read with AsBool, plus
 * the base fields, and reports TutorialItemActionsType.Dialogue.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using utils.SimpleJSON;

    public class TutorialItemActionsDialogue : TutorialItemActions
    {
        public readonly string TextKey;
        public readonly string NpcKey;
        public readonly bool Left;
    
        public TutorialItemActionsDialogue(JSONNode config) : base(config)
        {
            TextKey = config["textKey"].Value;
            NpcKey = config["npcKey"].Value;
            Left = config["left"].AsBool;
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Dialogue;
        }
    }
}
