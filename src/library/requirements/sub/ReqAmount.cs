/*
 * Base type for a requirement amount, chosen by FromJSON from the node's type string. The value
 * fixed builds ReqAmountFixed and interval builds ReqAmountInterval. The base constructor keeps
 * the raw type string, and each subclass reports its kind through GetReqAmountType.
 */
using System;
using library.requirements.sub.reqAmount;
using utils.SimpleJSON;

namespace library.requirements.sub
{
    public abstract class ReqAmount
     {
         public readonly string Type;

         public ReqAmount(JSONNode config)
         {
             Type = config["type"].Value;
         }
         
         public static ReqAmount FromJSON(JSONNode config)
         {
             string type = config["type"].Value;

             // Matching is case-sensitive, so Fixed or INTERVAL reach the throw.
             switch (type)
             {
                 case "fixed":
                     return new ReqAmountFixed(config);
                 case "interval":
                     return new ReqAmountInterval(config);
             }
             
            // Any other type throws, and the message includes the node's Value, not its JSON text.
            throw new Exception("Ignore unssuported type: " + type + " in `" + (string) config + "`");
         }

         public abstract ReqAmountType GetReqAmountType();
     }
}
