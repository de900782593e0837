/*
 * Marks a quest type as not new by adding its id to LocalStorage.NotNewQuests; ids already listed
 * cause no write.
 */
using ui.x.prop;


namespace system.storage
{
    public static class QuestManager
    {
        public static void SetQuestNotNew(int typeId)
        {
            var l = LocalStorage.NotNewQuests;
            if (!l.Contains(typeId))
            {
                l.Add(typeId);
                LocalStorage.NotNewQuests = l;
            }
        }
    }
}
