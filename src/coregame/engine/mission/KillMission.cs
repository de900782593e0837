/*
 * Kill mission that counts kills of any listed target type id until the required count is reached.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public class KillMission : MissionEntry
    {
        private readonly List<int> _targetTypeIds = new List<int>();

        public KillMission(JSONNode config) : base(config)
        {
            var arr = config["targetTypeIds"].AsArray;
            foreach (var id in arr)
                _targetTypeIds.Add(id.AsInt);
            Required = config["count"].AsInt;
        }

        /// <summary>
        /// Returns true only when the kill counts. Matches beyond Required are refused, so Offer
        /// never pushes Progress past Required.
        /// </summary>
        public bool Offer(int typeId)
        {
            if (!_targetTypeIds.Contains(typeId) || Progress >= Required) return false;
            Progress++;
            return true;
        }

        public override bool IsComplete()
        {
            return Progress == Required;
        }

        public override MissionType GetMissionType()
        {
            return MissionType.Kill;
        }
    }
}
