/*
 * Extends IObj with ScrollY, a write-only vertical scroll position.
 */
using UnityEngine;

namespace ui.x.iface
{
	public interface IScroll : IObj
	{
		double ScrollY { set; }
	}
}
