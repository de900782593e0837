/*
 * Four network task outcomes, with OK at 0 as the default value.
 */
namespace system.network.task
{
    public enum TaskStatus
    {
        OK, RETRY, CANCEL, ERROR
    }
}
