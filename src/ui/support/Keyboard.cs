/*
 * Opens the native on-screen keyboard, one at a time, and polls it on each Ticker tick. When the
 * user finishes, the text goes to the handler; cancel or loss of focus closes it without calling
 * the handler. IsValidString checks a string against an allowed character set and a length range.
 */
using System;
using System.Text.RegularExpressions;
using ui.scene;
using UnityEngine;

namespace ui.support
{
    public static class Keyboard
    {
        private static TouchScreenKeyboard _keyboard;
        private static Action<string> _handler;
        private static bool _active;

        public static void GetUserInput(string initial, Action<string> handler)
        {
            // A second request while a keyboard is open is dropped with a warning, and its handler
            // is never called.
            if (_active)
            {
                Debug.LogWarning("Keyboard is already active!");
                return;
            }

            _active = true;
            _keyboard = TouchScreenKeyboard.Open(initial, TouchScreenKeyboardType.Default);
            _keyboard.characterLimit = 200;
            _handler = handler;
            Ticker.OnTick += NativeKeyboardTick;
        }

        private static void NativeKeyboardTick()
        {
            if (_keyboard.status == TouchScreenKeyboard.Status.Done)
            {
                // The poll is unsubscribed and _active cleared before the handler runs, so the
                // handler may open a new keyboard.
                Ticker.OnTick -= NativeKeyboardTick;
                var result = _keyboard.text;
                _keyboard = null;
                _active = false;
                _handler(result);
            }
            else if (_keyboard.status == TouchScreenKeyboard.Status.Canceled ||
                     _keyboard.status == TouchScreenKeyboard.Status.LostFocus)
            {
                Ticker.OnTick -= NativeKeyboardTick;
                _keyboard = null;
                _active = false;
            }
        }

        public static bool IsValidString(string s, string allowedChars, int min, int max)
        {
            // allowedChars goes inside the brackets as given, so it uses regex class syntax;
            // "a-z0-9" with 3 and 12 matches 3 to 12 such characters, ignoring case.
            return new Regex("^[" + allowedChars + "]{" + min + "," + max + "}$", RegexOptions.IgnoreCase).IsMatch(s);
        }
    }
}
