/*
 * Initialization progress parts, with Null at 0 as the default, followed by eight parts numbered 1
 * to 8.
 */
namespace system.init
{
    public enum ProgressPartType
    {
        Null,
        GetIndexer,
        DownloadIndexer,
        DownloadAssets,
        InitLib,
        SetLanguage,
        LoadAssets,
        UserInit,
        FullIndexer,
    }
}
