using System.Collections.Generic;
using System.Linq;
using library.requirements.sub;
using state.reject;

namespace state.checker {
  public static partial class ReqChecker {
    /// <summary>
    /// Counts the values that meet the level amount and rejects when that count misses the count
    /// amount. The entry has no item, as no single item stands behind a count.
    /// </summary>
    private static RejectEntry CheckCount(List<int> values, ReqAmount level, ReqAmount count) {
      var matching = values.Count(v => level.Check(v));
      return new RejectEntry(!count.Check(matching));
    }
  }
}
