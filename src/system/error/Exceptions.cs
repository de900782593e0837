/*
 * Defines the game's exception types: GameException carries a message, and LayoutException and
 * UiException derive from it, so catching GameException covers both.
 */
using System;

namespace system.error
{
    public class GameException : Exception
    {
        public GameException(string message) : base(message)
        {
        }
    }

    public class LayoutException : GameException
    {
        public LayoutException(string param) : base(param)
        {
        }
    }

    public class UiException : GameException
    {
        public UiException(string message) : base(message)
        {
        }
    }
    
}
