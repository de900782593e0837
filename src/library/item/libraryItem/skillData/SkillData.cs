/*
 * Base type for skill data parsed from JSON. FromJSON is the entry point: it picks SkillDataActive
 * or SkillDataPassive from the type string. The match is exact and case-sensitive, so any other
 * value throws ArgumentOutOfRangeException before a subclass is built.
 */
using System;
using library.item.libraryItem.skillData.skillData;
using utils.SimpleJSON;

namespace library.item.libraryItem.skillData
{
    public abstract class SkillData
    {
        public readonly string Type;

        public SkillData(JSONNode config)
        {
            Type = config["type"].Value;   
        }
        
        public static SkillData FromJSON(JSONNode config)
        {
            string type = config["type"].Value;

            switch (type)
            {
                case "active":
                    return new SkillDataActive(config);
                case "passive":
                    return new SkillDataPassive(config);
                default:
                    throw new ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }

        public abstract SkillDataType GetSkillDataType();
    }
}
