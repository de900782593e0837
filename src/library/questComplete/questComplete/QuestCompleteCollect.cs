/*
 * Collect completion rule: adds a progress value read as an int and reports
 * QuestCompleteType.Collect.
 */
using utils.SimpleJSON;

namespace library.questComplete.questComplete
{
    public class QuestCompleteCollect : QuestComplete
    {
        public readonly int Progress;

        public QuestCompleteCollect(JSONNode config) : base(config)
        {
            Progress = config["progress"].AsInt;
        }
        public override QuestCompleteType GetQuestCompleteType()
        {
            return QuestCompleteType.Collect;
        }
    }
}
