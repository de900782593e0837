/*
 * Extends IObj with write-only Color and FillPercent properties.
 */
using UnityEngine;

namespace ui.x.iface
{
	public interface IImg : IObj
	{
		Color Color { set; }
		
		double FillPercent { set; }
	}
}
