/*
 * Holds an animation's frame rate, AniMode and delay; the two shared presets run at 12 fps with no
 * delay.
 */
namespace ui.x.support {
public class AniConfig {
	public static AniConfig		LoopAndWait	= new AniConfig(12, AniMode.SingleLoopWait, 0);
	public static AniConfig		Infinite		= new AniConfig(12, AniMode.Infinite, 0);
	
	public readonly double	Fps;
	public readonly AniMode	Mode;
	public readonly double	Delay;
	public AniConfig (double fps, AniMode mode, double delay = 0) {
		Fps = fps;
		Mode = mode;
		Delay = delay;
	}
}}
