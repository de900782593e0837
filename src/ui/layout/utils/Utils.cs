/*
 * Holds two helpers. Smoother eases an integer view variable toward each new value of a source
 * property on every scene tick. TooltipUtils lays a parent-sized button over an element so a tap
 * opens a tooltip just above it.
 */
using System;
using System.Timers;
using ui.layout.resource;
using ui.managers;
using ui.q.lego;
using ui.q.lego.windows;
using state;
using state.assetkey;
using state.items;
using system.localization;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.UI;
using ui.layout;

namespace ui.layout.utils
{
	public class Smoother
	{
		public Smoother(Prop<int> source, AVar<int> target) {
			target.Set(source.Get());
			
			var     fromValue = source.Get();
			var       toValue = source.Get();
			var  currentValue = source.Get();
			
			double targetTime = 0d;
			double   duration = 2.5d;
			
			source.OnChange((oldV, newV) =>
				{
					if (oldV == newV) return;
					
					// Starts from the currently shown value rather than the old source value, so a
					// change arriving mid-animation continues without a jump.
					fromValue = currentValue;
					  toValue = newV;
					
					targetTime = Time.time + duration;
                }
			);
			
			ui.scene.Ticker.OnTick += () =>
				{
					var   t = Time.time;
					if (t > targetTime)
					{
						if (currentValue != toValue)
						{
							target.Set(toValue);
							currentValue = toValue;
                        }
						return;
                    }
					
					// pf falls from 1 to 0 over the duration as a fifth power, so the value moves
					// fast early and settles slowly; going from 0 to 100 with half of the 2.5 s
					// left, pf is 0.03125 and val is 100 - 3 = 97.
					double pf = System.Math.Pow((targetTime-t) / duration, 5);
					int val = toValue - (int)((toValue-fromValue) * pf);
					
					if (currentValue != val)
					{
						target.Set(val);
						currentValue = val;
                    }
                };
		}
    }
	
	public static class TooltipUtils
	{
		/// <summary>
		/// Returns parent so the child indexer can follow the call; the description is read at tap
		/// time, not when built.
		/// </summary>
		public static IObj WithTooltip(this IObj parent, Item item, double offset = 66)
		{
			parent.Add(
				X.BtnFixed("ui.shade.white00",
					() => { MWindow.Tooltip(item.Description(), parent.ScreenY - offset); },
					U.Parent, U.Parent, handleInput:false
				)
			);
			return parent;
		}
		public static IObj WithTooltip(this IObj parent, int typeId       , double offset = 66)
		{
			Item item = GameState.OfTypeId(typeId);
			parent.Add(
				X.BtnFixed("ui.shade.white00",
					() => { MWindow.Tooltip(item.Description(), parent.ScreenY - offset); },
					U.Parent, U.Parent, handleInput:false
				)
			);
			return parent;
		}
		public static IObj WithTooltip(this IObj parent, L text           , double offset = 66)
		{
			parent.Add(
				X.BtnFixed("ui.shade.white00",
					() => { MWindow.Tooltip(text, parent.ScreenY - offset); },
					U.Parent, U.Parent, handleInput:false
				)
			);
			return parent;
		}
	}
}
