/*
 * Adds an extension that tests an amount against a ReqAmount with the same bounds as ReqValue, but
 * returns true on pass.
 */
using System;
using library.requirements.sub;
using library.requirements.sub.reqAmount;
using utils.lang;

namespace state.reject
{
	public static class ReqValueChecker
	{
		public static bool Check(this ReqAmount value, int amount)
		{

			switch (value.GetReqAmountType())
			{
				case ReqAmountType.Fixed:
					var fixedAmount = (ReqAmountFixed) value;

					// Passes once the amount reaches the fixed value, e.g. 3 meets 3.
					return fixedAmount.Amount <= amount;

				case ReqAmountType.Interval:
					var interval = (ReqAmountInterval) value;

					return (interval.Min == null || amount >= interval.Min)
						&& (interval.Max == null || amount <= interval.Max);

				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
