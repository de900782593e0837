/*
 * Tracks one timed promo event: an expiry timestamp minus the server clock gives a live countdown,
 * which feeds the formatted timer and the visibility flag. The expiry starts at zero, so Init must
 * receive the server's event data before the promo can show. DailyLimitOk and ShowPromo share a
 * per-type record in local storage holding a day number and a show count for that day. ShowPromo
 * updates that record, then opens the window that matches the promo type.
 */
using library.promo;
using ui.scene;
using ui.x.prop;
using UnityEngine;
using ui.managers;
using system.localization;
using utils.lang;

namespace state.promo
{
	public class PromoState
	{
		public readonly TemporaryPromoEvent LibItem;

		AVar<int> _expireTimestamp;

		public readonly Prop<int> TimeToEnd;
		public readonly Prop<L> Timer;

		public readonly Prop<bool> Show;

		public PromoState(TemporaryPromoEvent libItem)
		{
			LibItem = libItem;

			_expireTimestamp = new AVar<int>(0);

			// Recomputes whenever either the expiry or the server clock changes; with the initial
			// zero expiry the result is negative.
			TimeToEnd = AFunc<int>.Of(_expireTimestamp, Ticker.ServerClock, (e, c) => e - c);
			Timer = TimeToEnd.Map((v) => {return L.Fixed(TimeFormat.Format(v)); });
			// Zero still counts as showing, so the promo stays active through the exact expiry
			// second.
			Show = TimeToEnd.Map((v) => {return v >= 0; });
		}

		public void Init(api.R.GetPromoEventsResponse.SpecialPromoEvent evt)
		{
			_expireTimestamp.Set(evt.ExpireTimestamp);
		}

		public bool IsActive()
		{
			return Show.Get();
		}

		public bool DailyLimitOk()
		{
			int limit = LibItem.DailyShowLimit;

			// A limit of zero means no daily cap.
			if (limit == 0)
				return true;

			bool limitOk = true;

			// Integer division groups server-clock seconds into whole day numbers.
			int curDay = Ticker.ServerClock.Get() / TimeFormat.SECONDS_IN_DAY;
			var promoDict = system.storage.LocalStorage.PromoShow;

			if (promoDict.ContainsKey(LibItem.TypeId))
			{
				Pair<int, int> res = promoDict[LibItem.TypeId];

				// A record from an earlier day never blocks; on the same day, showing is allowed
				// while the count is below the limit, e.g. limit 2 with count 2 is refused.
				limitOk = res.First != curDay || res.Second < limit;
			}

			return limitOk;
		}

		public void ShowPromo()
		{
			int curDay = Ticker.ServerClock.Get() / TimeFormat.SECONDS_IN_DAY;
			var promoDict =  system.storage.LocalStorage.PromoShow;

			if (promoDict.ContainsKey(LibItem.TypeId))
			{
				Pair<int, int> res = promoDict[LibItem.TypeId];

				// The same day increments the count; a new day or a missing record restarts it at
				// one.
				if (res.First == curDay)
				{
					promoDict[LibItem.TypeId] = new Pair<int, int>(curDay, res.Second + 1);
				}
				else
				{
					promoDict[LibItem.TypeId] = new Pair<int, int>(curDay, 1);
				}
			}
			else
			{
				promoDict[LibItem.TypeId] = new Pair<int, int>(curDay, 1);
			}

			// Assigns the dictionary back to the storage property, so the change goes through its
			// setter.
			system.storage.LocalStorage.PromoShow = promoDict;

			// Unknown type ids are still counted as shown before the warning is logged.
			if (LibItem.TypeId == (int)HeroData.PromoType.HeroArmor)
			{
				MWindow.HeroArmorPromo(this);
			}
			else if (LibItem.TypeId == (int)HeroData.PromoType.Lawka)
			{
				MWindow.Lawka();
			}
			else if (LibItem.TypeId == (int)HeroData.PromoType.HeroLightning)
			{
				MWindow.HeroLightningPromo(this);
			}
			else if (LibItem.TypeId == (int)HeroData.PromoType.HeroWithEquipment)
			{
				MWindow.HeroWithEquipment(this);
			}
			else if (LibItem.TypeId == (int)HeroData.PromoType.BoostExpAndCoins)
			{
				MWindow.ExpCoinsPromo(this);
			}
			else
			{
				Debug.LogWarning("Unknown promo " + LibItem.TypeId);
			}
		}
	}
}
