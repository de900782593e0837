/*
 * Base type for quest completion rules. It is created through FromJSON, which builds
 * QuestCompleteCollect for the type collect, builds QuestCompleteTotal for total, and throws for
 * anything else.
 */
using System;
using library.questComplete.questComplete;
using utils.SimpleJSON;

namespace library.questComplete
{
    public abstract class QuestComplete
    {
        public readonly CompleteType CompleteType;

        public QuestComplete(JSONNode config)
        {
            // The same type string is parsed again into CompleteType ignoring case, so
            // CompleteType needs members matching collect and total, or construction throws
            // ArgumentException.
            CompleteType = (CompleteType) Enum.Parse(typeof(CompleteType), (string) config["type"], true);
        }
        
        public static QuestComplete FromJSON(JSONNode config)
        {
            string type = config["type"].Value;

            switch (type)
            {
                case "collect":
                    return new QuestCompleteCollect(config);
                case "total":
                    return new QuestCompleteTotal(config);
                default:
                    throw new ArgumentOutOfRangeException("Unknown type: " + type);
            }
        }
        
        public abstract QuestCompleteType GetQuestCompleteType();
    }
}
