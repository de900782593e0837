/*
 * Base of the maneuver tree. A maneuver runs Execute on every tick until it reports completion,
 * then activates its children at that same time. Any child that does not finish at once is handed
 * to the storage for later ticks. The chaining methods append to the current tail: Then lengthens
 * the sequence, while Fork adds a branch.
 */
using System.Collections.Generic;
using coregame.renderer.maneuver.storage;

namespace coregame.renderer.maneuver {
	public abstract class Maneuver : Chainable, IExecutable {
		/// <summary>
		/// Join point for WhenSome. It is chained after each given maneuver, each activation counts
		/// one arrival, and it completes once count arrivals have come in.
		/// </summary>
		private class JoinManeuver : Maneuver {
			private int _needActivated;

			public JoinManeuver(int count, params Chainable[] others) {
				foreach (var chainable in others) {
					chainable.Then(this);
				}

				this._needActivated = count;
			}

			protected override void Init() {
				_needActivated--;
			}

			protected override bool Execute() {
				return _needActivated <= 0;
			}
		}

		protected List<Maneuver> Children = new List<Maneuver>();
		private double _activateTime;
		private double _currentTime;
		private Maneuver _tail;

		protected Maneuver() {
			this._tail = this;
		}

		protected double ElapsedTime => this._currentTime - this._activateTime;

		/// <summary>
		/// Init runs before the first Execute, so maneuvers capture start values such as position
		/// there. A zero-length step can complete inside this call.
		/// </summary>
		public bool Activate(double time, IManeuverStorage storage) {
			this._activateTime = time;
			Init();
			return Tick(time, storage);
		}

		public bool Tick(double time, IManeuverStorage storage) {
			this._currentTime = time;
			var complete = Execute();

			if (complete) {
				foreach (var m in Children) {
					var inCompleteState = m.Activate(time, storage);
					if (!inCompleteState) storage.Add(m);
				}

				Children.Clear();
			}

			return complete;
		}

		protected virtual void Init() { }
		protected abstract bool Execute();

		public override Chainable QFork(Chainable other) {
			this._tail.Children.Add((Maneuver) other);
			return this;
		}

		/// <summary>
		/// Moves the tail to the end of other's chain, so a later Then waits for all of it. QFork
		/// leaves the tail in place, so its branch starts together with the next Then.
		/// </summary>
		public override Chainable QThen(Chainable other) {
			this._tail.Children.Add((Maneuver) other);
			this._tail = ((Maneuver) other)._tail;
			return this;
		}

		public override Chainable QWhenAll(Chainable[] others) {
			return WhenSome(others.Length, others);
		}
		
		public virtual Chainable WhenSome(int count, params Chainable[] others) {
			foreach (var chainable in others) {
				this._tail.Children.Add((Maneuver) chainable);
			}

			this._tail = new JoinManeuver(count, others);
			return this;
		}
	}
}
