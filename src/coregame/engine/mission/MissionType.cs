/*
 * Two mission kinds, Take and Kill, numbered 0 and 1 by default.
 */
namespace coregame.engine.mission
{
    public enum MissionType
    {
        Take,
        Kill
    }
}
