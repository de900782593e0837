/*
 * Creates a Take or Kill mission from JSON according to its type string.
 */
using System;
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public static class MissionEntryFactory
    {
        public static MissionEntry FromJson(JSONNode config)
        {
            // Parsing ignores case. A name not in MissionType throws from Enum.Parse, and a parsed
            // type without a case below throws ArgumentOutOfRangeException.
            var type = (MissionType) Enum.Parse(typeof(MissionType), config["type"].Value, true);
            switch (type)
            {
                case MissionType.Take:
                    return new TakeMission(config);
                case MissionType.Kill:
                    return new KillMission(config);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
