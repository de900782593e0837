namespace coregame.renderer.maneuver.storage
{
    /// <summary>
    /// A doubly linked list of executables ticked in order; each completes and is unlinked when its
    /// Tick returns true.
    /// </summary>
    public class ManeuverStorage : IManeuverStorage
    {
        private Node _head;
        private Node _insertTarget;
        private bool _inTick;
        private Node _next;
        private Node _cur;

        /// <summary>
        /// Only allowed during Tick. The new child goes right after the running node, or after its
        /// last added sibling, so it runs from the next Tick on, in the order added.
        /// </summary>
        public void Add(IExecutable child)
        {
            if (!_inTick)
            {
                throw new System.InvalidOperationException("Cannot add a child outside tick");
            }
            else
            {
                var node = new Node()
                {
                    Next = _next,
                    Prev = _insertTarget,
                    Value = child
                };

                // _next was captured before the tick, so insertion goes before the node that would
                // have run next and keeps the iteration valid.
                if (_next != null)
                {
                    _next.Prev = node;
                }

                _insertTarget.Next = node;
                _insertTarget = node;
            }
        }

        public void Tick(double time)
        {
            _inTick = true;
            _cur = _head;

            while (_cur != null)
            {
                // Next is read before ticking so children inserted during the tick are skipped
                // until the next Tick.
                _next = _cur.Next;
                _insertTarget = _cur;
                var completed = _cur.Value.Tick(time, this);
                
                if (completed)
                {
                    if (_cur.Prev != null)
                    {
                        _cur.Prev.Next = _cur.Next;
                    }
                    else
                    {
                        _head = _cur.Next;
                    }

                    if (_cur.Next != null)
                    {
                        _cur.Next.Prev = _cur.Prev;
                    }

                    _cur.Prev = null;
                    _cur.Next = null;
                }

                _cur = _next;
            }

            _inTick = false;
        }

        /// <summary>
        /// Prepends to the head. It is not restricted to ticks, but a node added mid-tick is not
        /// visited until the next Tick.
        /// </summary>
        public void AddSpecial(IExecutable child)
        {
            var node = new Node
            {
                Next = _head,
                Value = child
            };

            if (_head != null)
            {
                _head.Prev = node;
            }

            _head = node;
        }

        private class Node
        {
            public Node Next;
            public Node Prev;
            public IExecutable Value;
        }
    }
}
