/*
 * Edits the player's name through the touch-screen keyboard, which a ticker handler polls. Valid
 * input is written straight into GameState.Name, and the save button is enabled once the name
 * differs from the original and the player holds enough of the cost resource. OnClose restores the
 * original, so only a saved name survives the window.
 */
using System.Text.RegularExpressions;
using api;
using library.settings.nameValidate;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using state;
using system.localization;
using utils.SimpleJSON;

namespace ui.layout.windows.config
{
	public class ChangeNameWindow : SimplePopupBase
	{
		/// <summary>
		/// Name captured on open and after a successful save; OnClose writes it back into
		/// GameState.Name.
		/// </summary>
		private string _originalName = string.Empty;
		private TouchScreenKeyboard _keyboard;

		public ChangeNameWindow() : base(true, false)
		{
		}

		protected override IObj ContentPane()
		{
			_originalName = GameState.Name.Get();
			_keyboard = TouchScreenKeyboard.Open(GameState.Name.Get(), TouchScreenKeyboardType.Default);
			// Paired with the unsubscribe in OnClose; without it KeyboardTick keeps running after
			// the window is gone.
			scene.Ticker.OnTick += KeyboardTick;
			// Only the first configured cost entry is used for the check, the price shown and the
			// shortfall handling.
			var changeNameCost = GameState.LibSettings.ChangeNameCost[0];
			
			return X.VDiv(
				p: U.Parent,
				content: null,
				pl: 12,
				pr: 12,
				pt: 12,
				pb: 12)[
				Txt.Accent(L.Wnd.Config.Entername),
				WinBlock.Spacer(8),
				Btn.ClickableLightArea(
					text: GameState.Name.Map(L.Fixed),
					width: U.Parent,
					height: 36,
					handler: () => { _keyboard = TouchScreenKeyboard.Open(GameState.Name.Get(), TouchScreenKeyboardType.Default); }),
				WinBlock.Spacer(12),
				Btn.GreenWithCost(
					L.Btn.Save,
					AFunc<bool>.Of<string, int>(GameState.Name, GameState.OfTypeId(changeNameCost.TypeId).NumValue, (p1, p2) => p2 >= changeNameCost.Amount && p1 != _originalName),
					() => { MOverlay.Spinner();
					api.R.ChangeName(
						GameState.Name.Get(),
						response => {
							MOverlay.Unspinner();
							// Updating the original here makes the restore in OnClose keep the new
							// name.
							_originalName = GameState.Name.Get();
							MWindow.Pop();
							MWindow.Notify(L.Notify.Name.Title, L.Notify.Name.Changed);
						},
						error => {
							MOverlay.Unspinner();
							MWindow.RpcError(error);
						});
					},
					() => {
						// NoRubies appears only for type id 2 when the player has too little of
						// it; any other case is just logged.
						if (changeNameCost.TypeId == 2 && changeNameCost.Amount > GameState.OfTypeId(changeNameCost.TypeId).NumValue.Get())
						{
							MWindow.NoRubies();
						}
						else
						{
							Debug.Log("Unknown resource");
						}
					},
					GameState.OfTypeId(changeNameCost.TypeId),
					changeNameCost.Amount,
					260)
			];
		}

		protected override void OnClose()
		{
			scene.Ticker.OnTick -= KeyboardTick;
			// Undoes any validated but unsaved edit.
			GameState.Name.Set(_originalName);
		}

		private void KeyboardTick()
		{
			// The keyboard is polled each tick; its result is taken only once its status is Done.
			if (_keyboard != null && _keyboard.status == TouchScreenKeyboard.Status.Done)
			{
				if (NameAreAllowed(_keyboard.text))
				{ 
					GameState.Name.Set(_keyboard.text);
				}
				else
				{
					MWindow.Notify(L.Notify.Name.Title, L.Notify.Name.Error);
				}
				Debug.Log("Input text: " + _keyboard.text);
				// Clearing the reference stops the same Done result from being handled again; the
				// clickable name area opens a new keyboard.
				_keyboard = null;
			}
		}

		private static bool NameAreAllowed(string text)
		{
			NameValidate validate = GameState.LibSettings.NameValidate;

			Debug.Log("validateCharacters: " + validate.AllowedCharacters);
			// AllowedCharacters goes into a negated character class as is, so ranges such as a-z
			// work. Any character outside the set, compared ignoring case, rejects the name.
			Regex validateEx = new System.Text.RegularExpressions.Regex($"[^{validate.AllowedCharacters}]", RegexOptions.IgnoreCase);

			if (validateEx.IsMatch(text))
			{
				return false;
			}

			// Both bounds are inclusive: with MinLength 3 and MaxLength 12, "ab" fails and "abc"
			// passes.
			if (text.Length > validate.MaxLength || text.Length < validate.MinLength)
			{
				return false;
			}

			return true;
		}

		protected override L Title()
		{
			return L.Wnd.Title.Config.Name;
		}

		protected override U Width()
		{
			return 480;
		}

		protected override U Height()
		{
			return 244;
		}
	}
}
