/*
 * Empty event types: ProgressEvent derives from IndexEvent, and neither adds any members.
 */
using api;

namespace ui.scene.splashLoader.indexer.indexEvent
{
    public class IndexEvent
    {
    }

    public class ProgressEvent : IndexEvent
    {
    }
}
