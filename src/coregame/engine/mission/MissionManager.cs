/*
 * Builds missions from the config's entries and routes each offered type id to every unfinished
 * mission. A mission that accepts the id reports its progress to statistics and queues a goal
 * update on the context. Status moves to CompletedMain when a main mission finishes. It moves to
 * CompletedAll once the completed count equals the number of missions.
 */
using System.Collections.Generic;
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public class MissionManager
    {
        /// <summary>
        /// Each mission is counted once, in the Offer call that finishes it, because finished
        /// missions are skipped at the top of the loop.
        /// </summary>
        private int _completedCount;
        public readonly List<MissionEntry> Missions = new List<MissionEntry>();

        public enum CompleteStatus
        {
            NotCompleted,
            CompletedMain,
            CompletedAll
        }

        public MissionManager(JSONNode config)
        {
            Status = CompleteStatus.NotCompleted;
            var arr = config["entries"].AsArray;
            foreach (var entry in arr)
                Missions.Add(MissionEntryFactory.FromJson(entry));
        }

        public CompleteStatus Status { get; private set; }

        public void Start()
        {
        }

        /// <summary>
        /// Returns true if any mission accepted the id; a single id can advance several missions in
        /// one call.
        /// </summary>
        public bool OfferMissionObject(Context ctx, int typeId)
        {
            var result = false;
            foreach (var mission in Missions)
            {
                if (mission.IsComplete())
                    continue;

                var yeah = false;
                switch (mission.GetMissionType())
                {
                    case MissionType.Take:
                        yeah = ((TakeMission)mission).Offer(typeId);
                        break;
                    case MissionType.Kill:
                        yeah = ((KillMission)mission).Offer(typeId);
                        break;
                }

                if (yeah)
                {
                    ctx.StatisticsManager.UpdateMissionProgress(mission.Id, mission.Progress);
                    ctx.Then(ctx.Renderer.UpdateGoal(mission.Id, mission.Progress));
                }

                if (mission.IsComplete())
                {
                    _completedCount++;
                    if (mission.Main)
                        Status = CompleteStatus.CompletedMain;
                    if (_completedCount == Missions.Count)
                        Status = CompleteStatus.CompletedAll;
                }

                result |= yeah;
            }

            return result;
        }
    }
}
