/*
 * Models a required value as either a fixed minimum or an interval with optional bounds, built
 * from a ReqAmount or a plain int, and answers whether an actual value fails it.
 */
using System;
using library.requirements.sub;
using library.requirements.sub.reqAmount;

namespace state.reject
{
	public abstract class ReqValue
	{
		public static ReqValue Of(ReqAmount amount)
		{
			switch (amount.GetReqAmountType())
			{
			case ReqAmountType.Fixed:
				return new ReqValueFixed
				       {
					       Value = ((ReqAmountFixed) amount).Amount
				       };
			case ReqAmountType.Interval:
				var interval = (ReqAmountInterval)amount;

				return new ReqValueInterval
				       {
					       Min = interval.Min,
					       Max = interval.Max
				       };

			default:
				// Any amount type other than fixed or interval throws.
				throw new ArgumentOutOfRangeException();
			}
		}

		public static ReqValue Of(int value)
		{
			return new ReqValueFixed
			       {
				       Value = value
			       };
		}

		public abstract bool IsRejected(int value);

		public abstract int GetSingleValue();
	}

	public class ReqValueFixed : ReqValue
	{
		public int Value;

		public override bool IsRejected(int value)
		{
			// The fixed value is a minimum: 5 against 5 passes, 4 fails.
			return value < Value;
		}

		public override int GetSingleValue()
		{
			return Value;
		}
	}

	public class ReqValueInterval : ReqValue
	{
		public int? Min;
		public int? Max;

		/// <summary>
		/// Bounds are inclusive and a null bound is not checked; with Min 3 and Max 7, 8 is
		/// rejected and 7 is not.
		/// </summary>
		public override bool IsRejected(int value)
		{
			return (Min != null && value < Min)
			       || (Max != null && value > Max);
		}

		public override int GetSingleValue()
		{
			// An interval with no lower bound reports -1.
			if (Min == null)
				return -1;

			return (int) Min;
		}
	}
}
