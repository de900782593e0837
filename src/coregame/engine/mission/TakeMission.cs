/*
 * Collect mission that counts offers of one target type id up to the required count; surplus
 * offers return false.
 */
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public class TakeMission : MissionEntry
    {
        private readonly int _targetTypeId;

        public TakeMission(JSONNode config) : base(config)
        {
            _targetTypeId = config["targetTypeId"].AsInt;
            Required = config["count"].AsInt;
        }

        public bool Offer(int typeId)
        {
            if (typeId != _targetTypeId || Progress >= Required) return false;

            Progress++;
            return true;
        }

        public override bool IsComplete()
        {
            // Complete once Progress equals Required.
            return Progress == Required;
        }

        public override MissionType GetMissionType()
        {
            return MissionType.Take;
        }
    }
}
