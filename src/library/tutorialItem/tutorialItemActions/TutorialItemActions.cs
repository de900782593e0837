/*
 * Base for the steps a tutorial item performs. FromJSON maps each of twenty-two "type" strings to
 * a subclass. Each subclass constructor runs this one first to read order, type and sKey, and then
 * reads its own keys. Callers branch on GetTutorialItemActionsType, and TutorialItem keeps the
 * actions in array order.
 */
namespace library.tutorialItem.tutorialItemActions
{
    using System;
    using library.tutorialItem.tutorialItemActions.tutorialItemActions;
    using utils.SimpleJSON;

    public abstract class TutorialItemActions
    {
        /// <summary>
        /// Parsed from "order"; TutorialItem adds actions in array order, and nothing here sorts by
        /// this value.
        /// </summary>
        public readonly int Order;
        /// <summary>
        /// The raw string that FromJSON dispatched on.
        /// </summary>
        public readonly string Type;
        /// <summary>
        /// Read for every action kind, whether or not that kind uses it.
        /// </summary>
        public readonly string SKey;
        
        public abstract TutorialItemActionsType GetTutorialItemActionsType();
        
        public TutorialItemActions(JSONNode config)
        {
            Order = config["order"].AsInt;
            Type = config["type"].Value;
            SKey = config["sKey"].Value;
        }

        public static TutorialItemActions FromJSON(JSONNode config)
        {
            // Matching compares whole strings and is case-sensitive, so a differently cased type
            // falls through to the throw.
            var type = config["type"].Value;
            
            switch (type)
            {
                case "metagame":
                    return new TutorialItemActionsMetagame(config);
                case "openFog":
                    return new TutorialItemActionsOpenFog(config);
                case "stat":
                    return new TutorialItemActionsStat(config);
                case "handSkill":
                    return new TutorialItemActionsHandSkill(config);
                case "ani":
                    return new TutorialItemActionsAni(config);
                case "showHand":
                    return new TutorialItemActionsShowHand(config);
                case "showSwipe":
                    return new TutorialItemActionsShowSwipe(config);
                case "immortal":
                    return new TutorialItemActionsImmortal(config);
                case "arrow":
                    return new TutorialItemActionsArrow(config);
                case "endMission":
                    return new TutorialItemActionsEndMission(config);
                case "hideHand":
                    return new TutorialItemActionsHideHand(config);
                case "wait":
                    return new TutorialItemActionsWait(config);
                case "zoom":
                    return new TutorialItemActionsZoom(config);
                case "spawn":
                    return new TutorialItemActionsSpawn(config);
                case "moveCamera":
                    return new TutorialItemActionsMoveCamera(config);
                case "runAutoPilot":
                    return new TutorialItemActionsRunAutoPilot(config);
                case "hide":
                    return new TutorialItemActionsHide(config);
                case "attack":
                    return new TutorialItemActionsAttack(config);
                // This case is separate from moveCamera; because whole strings are compared,
                // neither one matches the other.
                case "moveCameraToHero":
                    return new TutorialItemActionsMoveCameraToHero(config);
                case "useSkill":
                    return new TutorialItemActionsUseSkill(config);
                case "dialogue":
                    return new TutorialItemActionsDialogue(config);
                case "move":
                    return new TutorialItemActionsMove(config);
                // Unknown types throw. TutorialItem builds its actions in its constructor, so one
                // bad action stops the whole tutorial item from being created.
                default:
                    throw new ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }
    }
}
