/*
 * Metagame tutorial action. Besides the base fields, it reads an NPC asset key, a text key and a
 * tag, and it converts the "vPos" string to a TutorDialogueVPos member. It reports
 * TutorialItemActionsType.Metagame.
 */
namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    using System;
    using library.tutorialItem.tutorialItemActions.tutorialItemActions.metagame;
    using utils.SimpleJSON;

    public class TutorialItemActionsMetagame : TutorialItemActions
    {
        public readonly string NpcAssetKey;
        public readonly string TextKey;
        public readonly string Tag;
        public readonly TutorDialogueVPos TutorDialogueVPos;
    
        public TutorialItemActionsMetagame(JSONNode config) : base(config)
        {
            NpcAssetKey = config["npcAssetKey"].Value;
            TextKey = config["textKey"].Value;
            Tag = config["tag"].Value;
            // When config["vPos"] compares equal to null, the literal "default" is parsed instead
            // of the node's value.
            var vPos = config["vPos"] == null ? "default" : config["vPos"].Value; 
            // Enum.Parse is called with ignoreCase true, so letter case does not matter. A string
            // naming no member throws, and the action and its tutorial item then fail to load.
            TutorDialogueVPos = (TutorDialogueVPos)Enum.Parse(typeof(TutorDialogueVPos), vPos, true);
        }
    
        public override TutorialItemActionsType GetTutorialItemActionsType()
        {
            return TutorialItemActionsType.Metagame;
        }
    }
}
