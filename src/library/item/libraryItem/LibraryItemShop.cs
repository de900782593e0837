/*
 * Builds a shop library entry: a sort int plus one LotCost and one ResultReward, each parsed from
 * its own sub-object holding a typeId and an amount. Both nested objects are created with new in
 * the constructor, so neither field is null after construction.
 */
using library.item.libraryItem.lotCost;
using library.item.libraryItem.resultReward;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemShop : LibraryItem
    {
        public readonly int Sort;
        public readonly LotCost LotCost;
        public readonly ResultReward ResultReward;

        public LibraryItemShop(JSONNode config) : base(config)
        {
            Sort = config["sort"].AsInt;
            LotCost = new LotCost(config["lotCost"]);
            ResultReward = new ResultReward(config["resultReward"]);
        }

        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Shop;
        }
    }
}
