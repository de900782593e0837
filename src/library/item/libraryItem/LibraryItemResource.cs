/*
 * Builds a resource library entry whose only extra data is a list of tag strings, read in array
 * order from the node's tags array after the base constructor has run.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemResource : LibraryItem
    {
        public readonly List<string> Tags;

        public LibraryItemResource(JSONNode config) : base(config)
        {
            // Tags are appended one by one with no de-duplication, so a repeated tag appears
            // twice.
            Tags = new List<string>();
            var tagsConfigArray = config["tags"].AsArray;
            foreach (JSONNode itemConfig in tagsConfigArray)
            {
                var item = itemConfig.Value;
                if (item != null)
                {
                    Tags.Add(item);
                }
            }
        }

        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Resource;
        }
    }
}
