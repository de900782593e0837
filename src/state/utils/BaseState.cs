/*
 * Base for server-backed state with a dirty flag. The flag starts set and can be set again when
 * the server clock passes ExpireTs or on reconnect. Invalidate reloads through UpdateFromServer
 * only while the flag is set.
 */
using library.root;
using UnityEngine;
using system.ws;
using ui.scene;
using utils.SimpleJSON;
using ui.x.prop;
using utils;

namespace state.utils
{
	public abstract class BaseState
	{
		protected abstract void UpdateInternal(JSONNode config);

		protected int ExpireTs;

		bool _dirty = true;

		public BaseState(bool dirtyOnExpireTs, bool dirtyOnConnect)
		{
			if (dirtyOnExpireTs)
			{
				Ticker.ServerClock.MapAction((c) =>
				{
					// Fires on each clock change while the clock is past ExpireTs.
					if (c > ExpireTs)
					{
						SetDirty();
					}
				});
			}

			if (dirtyOnConnect)
			{
				WsDispatcher.DirtyOnReconnect(this);
			}
		}

		public void SetDirty()
		{
			_dirty = true;
		}

		public void Invalidate()
		{
			if (_dirty)
			{
				UpdateFromServer();

				_dirty = false;
			}
		}

		public void Update(JSONNode config)
		{
			UpdateInternal(config);

			// Applying a config directly also clears the flag.
			_dirty = false;
		}

		protected virtual void UpdateFromServer(){}
	}
}
