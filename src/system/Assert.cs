/*
 * Checks a condition. In a debug build a false condition throws InvalidOperationException;
 * otherwise it is reported through StatEvents with the current stack trace, and execution
 * continues.
 */
using System;
using system.stat;
using UnityEngine;

namespace system
{
	public static class Assert
	{
		public static void True(bool condition, string message) {
			if (!condition) { 
				if (Debug.isDebugBuild) {
					throw new InvalidOperationException(message);
				} else {
					StatEvents.Error("AssertTrueFail: " + message, Environment.StackTrace);
				}
			}
		}
	}
}
