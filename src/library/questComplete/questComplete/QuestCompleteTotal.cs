/*
 * Total completion rule: holds one Requirements set parsed from the singular requirement key, not
 * the requirements key other classes read, and reports QuestCompleteType.Total.
 */
using library.requirements;
using utils.SimpleJSON;

namespace library.questComplete.questComplete
{
    public class QuestCompleteTotal : QuestComplete
    {
        public readonly Requirements Requirement;

        public QuestCompleteTotal(JSONNode config) : base(config)
        {
            Requirement = new Requirements(config["requirement"]);
        }

        public override QuestCompleteType GetQuestCompleteType()
        {
            return QuestCompleteType.Total;
        }
    }
}
