/*
 * Base for in-mission tutorial triggers. FromJSON maps the "type" string to one of six subclasses.
 * Every subclass runs this constructor first, which reads the split id, group list, type, skill
 * type id and mission id, and then adds its own fields. GetInMissionTriggerType lets callers
 * branch on the kind without comparing strings.
 */
namespace library.tutorialItem.tutorialItem.trigger
{
    using System;
    using System.Collections.Generic;
    using library.tutorialItem.tutorialItem.trigger.inMissionTrigger;
    using utils.SimpleJSON;

    public abstract class InMissionTrigger
    {
        public readonly int SplitId;
        public readonly List<int> Group;
        public readonly string Type;
        public readonly int SkillTypeId;
        public readonly int MissionId;
    
        public abstract InMissionTriggerType GetInMissionTriggerType();

        public InMissionTrigger(JSONNode config)
        {
            SplitId = config["splitId"].AsInt;
            Group = new List<int>();
            // Same group parsing as Split: the list stays empty when config["group"] compares
            // equal to null.
            if (config["group"] != null)
            {
                var array = config["group"].AsArray;
                foreach (JSONNode split in array)
                {
                    var group = split.AsInt;
                    Group.Add(group);
                }   
            }
            // Keeps the raw string that FromJSON switched on.
            Type = config["type"].Value;
            // Read for every trigger kind, not only skill triggers.
            SkillTypeId = config["skillTypeId"].AsInt;
            MissionId = config["missionId"].AsInt;
        }

        public static InMissionTrigger FromJSON(JSONNode config)
        {
            var type = config["type"].Value;
            
            switch (type)
            {
                case "start":
                    return new InMissionTriggerStart(config);
                case "skill":
                    return new InMissionTriggerSkill(config);
                case "end":
                    return new InMissionTriggerEnd(config);
                case "tile":
                    return new InMissionTriggerTile(config);
                case "lowHealth":
                    return new InMissionTriggerLowHealth(config);
                case "death":
                    return new InMissionTriggerDeath(config);
                // Anything else, including an empty type, throws ArgumentOutOfRangeException with
                // the type in its text.
                default:
                    throw new ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }
    }
}
