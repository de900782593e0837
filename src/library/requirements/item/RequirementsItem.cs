/*
 * Base type for a single requirement, parsed through FromJSON, which maps the type string to one
 * of eleven concrete subclasses. Each subclass reads its own fields, mostly a type id plus one or
 * two ReqAmount values, and reports its kind through GetRequirementsItemType. The base constructor
 * stores the raw type string in Type, so callers can read both the string and the enum.
 */
using System;
using library.requirements.item.requirementsItem;
using utils.SimpleJSON;

namespace library.requirements.item
{
    public abstract class RequirementsItem
     {
         public readonly string Type;

         public RequirementsItem(JSONNode config)
         {
             Type = config["type"].Value;
         }

         public static RequirementsItem FromJSON(JSONNode config)
         {
             string type = config["type"].Value;
             
             // Matching is exact and case-sensitive, so heroLevel and herolevel differ; an
             // unmatched value falls through to the throw below.
             switch (type)
             {
                 case "resource": 
                     return new RequirementsItemResource(config);
                 case "heroLevel": 
                     return new RequirementsItemHeroLevel(config);
                 case "heroTier": 
                     return new RequirementsItemHeroTier(config);
                 case "heroTierCount": 
                     return new RequirementsItemHeroTierCount(config);
                 case "heroLevelCount": 
                     return new RequirementsItemHeroLevelCount(config);
                 case "hero": 
                     return new RequirementsItemHero(config);
                 case "collection":
                     return new RequirementsItemCollection(config);
                 case "refillable": 
                     return new RequirementsItemRefillable(config);
                 case "mission": 
                     return new RequirementsItemMission(config);
                 case "stage": 
                     return new RequirementsItemStage(config);
                 case "quest": 
                     return new RequirementsItemQuest(config);
             }

             throw new ArgumentOutOfRangeException("Unknown type: " + type);
         }

         public abstract RequirementsItemType GetRequirementsItemType();
     }
}
