/*
 * Parses tutorial scenario definitions from JSON. FromJSON chooses a subclass by the "type"
 * string. Each subclass constructor first runs the base constructor, which reads the shared flags,
 * the Split and the ordered action list built by TutorialItemActions.FromJSON. Subclasses then add
 * their own trigger data and report their kind through GetTutorialItemType.
 */
namespace library.tutorialItem
{
    using System;
    using System.Collections.Generic;
    using library.tutorialItem.split;
    using library.tutorialItem.tutorialItem;
    using library.tutorialItem.tutorialItemActions;
    using utils.SimpleJSON;

    public abstract class TutorialItem
    {
        public readonly int ScenarioId;
        public readonly string Type;
        public readonly bool Repeatable;
        /// <summary>
        /// Built for every item from whatever config["split"] returns; Split itself copes with a
        /// missing group list.
        /// </summary>
        public readonly Split Split;
        public readonly List<TutorialItemActions> Actions;
    
        /// <summary>
        /// Callers branch on this enum value rather than on the Type string.
        /// </summary>
        public abstract TutorialItemType GetTutorialItemType();
    
        public TutorialItem(JSONNode config)
        {
            ScenarioId = config["scenarioId"].AsInt;
            Type = config["type"].Value;
            Repeatable = config["repeatable"].AsBool;
            Split = new Split(config["split"]);
            Actions = new List<TutorialItemActions>();
            // Actions keep the array's order. An unknown action type throws out of this
            // constructor, so the whole item fails to load.
            var actions = config["actions"].AsArray;
            foreach (JSONNode action in actions)
            {
                var tutorialItemActions = TutorialItemActions.FromJSON(action);
                if (tutorialItemActions != null)
                {
                    Actions.Add(tutorialItemActions);    
                }
            }
        }

        /// <summary>
        /// The type is read twice, once here for dispatch and once again by the base constructor
        /// into Type.
        /// </summary>
        public static TutorialItem FromJSON(JSONNode config)
        {
            var type = config["type"].Value;
            
            switch (type)
            {
                case "afterMission":
                    return new TutorialItemAfterMission(config);
                case "firstRun":
                    return new TutorialItemFirstRun(config);
                case "afterMissionLose":
                    return new TutorialItemAfterMissionLose(config);
                case "inMission":
                    return new TutorialItemInMission(config);
                default:
                    // Any other string, including an empty one, throws and names the type it got.
                    throw new ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }
    }
}
