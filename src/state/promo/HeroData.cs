namespace state.promo
{
	public static class HeroData
	{
		/// <summary>
		/// Library type ids of the timed promo events, one per promo window.
		/// </summary>
		public enum PromoType
		{
			HeroArmor = 1,
			Lawka = 2,
			HeroLightning = 3,
			HeroWithEquipment = 4,
			BoostExpAndCoins = 5
		}
	}
}
