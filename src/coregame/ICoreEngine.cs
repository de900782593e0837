/*
 * The engine's single entry point, through which a PlayerInput value is handed in.
 */
using coregame.engine.input;

namespace coregame
{
    public interface ICoreEngine
    {
        void FeedPlayerInput(PlayerInput input);
    }
}
