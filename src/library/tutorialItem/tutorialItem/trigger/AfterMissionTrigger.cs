/*
 * Trigger data for afterMission items: the mission id plus a Requirements object built from the
 * "requirements" node.
 */
namespace library.tutorialItem.tutorialItem.trigger
{
    using library.requirements;
    using utils.SimpleJSON;

    public class AfterMissionTrigger
    {
        public readonly int MissionId;
        public readonly Requirements Requirements;
    
        public AfterMissionTrigger(JSONNode config)
        {
            MissionId = config["missionId"].AsInt;
            Requirements = new Requirements(config["requirements"]);
        }
    }
}
