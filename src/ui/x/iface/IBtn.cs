/*
 * Extends IImg with a string tag setter and an Intercept method that takes an Action.
 */
using UnityEngine;
using System;

namespace ui.x.iface
{
	public interface IBtn : IImg
	{
		void SetTag(string tag);
		
		void Intercept(Action interceptor);
	}
}
