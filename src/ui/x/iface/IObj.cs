/*
 * Contract for a tree node: settable X, Y, int Z, scale, angle and opacity, and a read-only screen
 * position. Children attach through the Add overloads, the two indexers or AddTo, and a Destroy
 * method ends the node.
 */
using UnityEngine;
using ui.x.prop;

namespace ui.x.iface
{
	public interface IObj
	{
		double X { get; set; }

		double Y { get; set; }

		int Z { get; set; }

		double ScaleX { get; set; }

		double ScaleY { get; set; }

		double Angle { get; set; }
		
		double Opacity { get; set; }
		
		double ScreenX { get; }
		
		double ScreenY { get; }

		IObj this[params IObj[] nodes] { get; }

		IObj this[IDynamicNode node] { get; }

		IObj Add(params IObj[] nodes);

		void Add(IObj child);

		/// <summary>
		/// Adds this node to parent and returns this node.
		/// </summary>
		IObj AddTo(IObj parent);

		void Add(IDynamicNode node);

		void Destroy();
	}
}
