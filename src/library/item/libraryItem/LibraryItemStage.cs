/*
 * Builds a stage library entry from JSON: map coordinates, a back-button position, three int
 * lists, an unlock cost list and two requirement sets. Every list is created before its array is
 * read, so each list field is non-null and keeps the JSON order. The two Requirements fields come
 * from different keys, requirements and displayRequirements, and each turns its items array into
 * typed RequirementsItem objects through RequirementsItem.FromJSON.
 */
using System.Collections.Generic;
using library.item.libraryItem.backBtnCoords;
using library.requirements;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemStage : LibraryItem
    {
        public readonly int X;
        public readonly int Y;
        public readonly BackBtnCoords BackBtnCoords;
        public readonly List<int> FrameColor;
        public readonly List<int> TeleportColor;
        public readonly List<int> Parents;
        public readonly List<CostItem> UnlockCost;
        public readonly Requirements Requirements;
        public readonly Requirements DisplayRequirements;

        public LibraryItemStage(JSONNode config) : base(config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
            BackBtnCoords = new BackBtnCoords(config["backBtnCoords"]);
            
            // Colour lists are copied element by element with AsInt, so an array [255, 128, 0]
            // becomes the ints 255, 128 and 0 in that order.
            FrameColor = new List<int>();
            var frameColorConfigArray = config["frameColor"].AsArray;
            foreach (JSONNode itemConfig in frameColorConfigArray)
            {
                var item = itemConfig.AsInt;
                FrameColor.Add(item);
            }
            
            TeleportColor = new List<int>();
            var teleportColorConfigArray = config["teleportColor"].AsArray;
            foreach (JSONNode itemConfig in teleportColorConfigArray)
            {
                var item = itemConfig.AsInt;
                TeleportColor.Add(item);
            }
            
            Parents = new List<int>();
            var parentsConfigArray = config["parents"].AsArray;
            foreach (JSONNode itemConfig in parentsConfigArray)
            {
                var item = itemConfig.AsInt;
                Parents.Add(item);
            }
            
            // Each cost element becomes a CostItem holding a typeId and amount pair.
            UnlockCost = new List<CostItem>();
            var unlockCostConfigArray = config["unlockCost"].AsArray;
            foreach (JSONNode itemConfig in unlockCostConfigArray)
            {
                CostItem item = new CostItem(itemConfig);
                if (item != null)
                {
                    UnlockCost.Add(item);
                }
            }
            
            // An unknown requirement type inside either set makes this constructor throw, so no
            // stage is built.
            Requirements = new Requirements(config["requirements"]);
            DisplayRequirements = new Requirements(config["displayRequirements"]);
        }
        
        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Stage;
        }
    }
}
