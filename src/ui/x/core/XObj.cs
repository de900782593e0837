/*
 * Keeps a tree of UI nodes and drives it through each frame. Add and show changes put nodes on a
 * static register. ProcessVisibility resolves each registered node parent first and turns whole
 * subtrees on or off. UpdateComponents then releases and acquires pooled Unity wrappers for the
 * nodes those changes queued. Layout runs as width, height, X and Y passes that recurse through
 * block children, which are aligned inside the padded box, and free children, which are placed by
 * their own anchor and offset; the results go into the _real fields as sizes and centre positions.
 * ApplyProcessing composes local matrices into world matrices and writes only changed values to
 * each wrapper's RectTransform, and TryRaycast tests a point against the world rectangle and
 * depth.
 */
using System.Collections.Generic;
using ui.q.helpers;
using ui.q.types;
using ui.resolution;
using ui.x.iface;
using ui.x.pool;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using utils.lang;
using U = ui.x.support.U;

namespace ui.x.core {
    public class XObj : IObj {
        /// <summary>
        /// Nodes whose visibility must be rechecked; SetDirty fills it and ProcessVisibility drains
        /// and clears it.
        /// </summary>
        private static FList _sReg = new FList();
        /// <summary>
        /// Nodes turned on since the last UpdateComponents; each one that needs a Unity object gets
        /// a pooled wrapper there.
        /// </summary>
        private static FList MakeQueue = new FList();
        /// <summary>
        /// Nodes shut down, or destroyed while active; UpdateComponents releases their wrappers
        /// before it serves MakeQueue.
        /// </summary>
        private static FList UnmakeQueue = new FList();
        /// <summary>
        /// Nodes whose BeforeRender runs in PreRender; PreRender does not clear this list.
        /// </summary>
        protected static FList PrerenderQueue = new FList();

        // actual tree
        public FList FChildren = new FList();
        /// <summary>
        /// Block children are aligned inside this node's padded box by _alignment; free children
        /// are placed by their own anchor and X/Y offsets.
        /// </summary>
        public FList BChildren = new FList();

        /// <summary>
        /// Requested visibility from the show property; the node is active only when this is true
        /// and the parent is active.
        /// </summary>
        private bool _mShow;
        /// <summary>
        /// True while the node is live in the shown tree; TurnOn sets it and ShutDown clears it.
        /// </summary>
        protected bool _active;
        private bool _mDestroyed;
        private XObj _parent;
        /// <summary>
        /// Set on a node registered for a visibility check and on all its ancestors, so UpdateShow
        /// can settle parents first.
        /// </summary>
        protected bool _showDirty;
        /// <summary>
        /// Product of this node's own opacity and that of every active ancestor; e.g. a parent at
        /// 0.5 and its own 0.8 give 0.4.
        /// </summary>
        protected double RealOpacity = 1;
        /// <summary>
        /// Scroll container whose rectangle also clips hit tests for this subtree; SetScrollRec
        /// copies it down.
        /// </summary>
        protected XScroll CurScroll;

        private List<IDynamicNode> _dynamicNodes;

        protected XWrap Wrap;
        /// <summary>
        /// Both matrices come from ObjPool and are handed back in Destroy, after which they are
        /// null.
        /// </summary>
        private Mx _localMx = ObjPool.GetMx();
        protected Mx WorldMx = ObjPool.GetMx();
        /// <summary>
        /// Last values written to the wrapper's RectTransform, so ApplyProcessing writes only what
        /// changed; they are reset when a new wrapper is attached.
        /// </summary>
        private Vector3 _localPosCache = new Vector3(0, 0, 0);
        private Vector3 _localScaleCache = new Vector3(0, 0, 1);
        private double _lastRealW = -1;
        private double _lastRealH = -1;

        // ids and slots
        public string Id;
        /// <summary>
        /// Subscription to the show property; it is destroyed together with the node.
        /// </summary>
        protected BaseProp _slot1;
        protected BaseProp _slot2;

        //  static object properties
        public readonly bool Block;
        public readonly U Width;
        public readonly U Height;
        /// <summary>
        /// How block children are aligned inside this node's padded box.
        /// </summary>
        public readonly Anchor _alignment;

        /// <summary>
        /// Edge of the parent that this node's X/Y offsets are measured from when it is a free
        /// child.
        /// </summary>
        public readonly Anchor _anchor;

        /// <summary>
        /// Effective depth: a Z above 100 is taken as is, otherwise Z is added to the parent's
        /// effective depth; e.g. a parent at 5 and Z 3 give 8, while Z 150 gives 150.
        /// </summary>
        private int _realZ;
        private int _z;

        // paddings
        protected double _padL;

        protected double _padR;
        protected double _padT;
        protected double _padB;

        // real un-transformed size
        protected double _realW;

        protected double _realH;
        /// <summary>
        /// Centre of the node relative to the parent's centre, in layout units where y grows
        /// downward, so the top edge lies at -_realH/2.
        /// </summary>
        protected double _realX, _realY;

        public XObj(Prop<bool> show, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle,
            double opacity, int z, Anchor alignment, string id, bool needUnityObject) {
            Width = width;
            Height = height;
            _padL = padL;
            _padR = padR;
            _padT = padT;
            _padB = padB;
            Block = layout == Layout.Block;
            _anchor = anchor ?? Anchor.Middle;
            _alignment = alignment ?? Anchor.Middle;
            // These setters run while _active is still false, so Z and Opacity do not propagate
            // yet.
            X = x;
            Y = y;
            ScaleX = scaleX;
            ScaleY = scaleY;
            Angle = angle;
            Opacity = opacity;
            Z = z;
            Id = id;
            _needUnityObject = needUnityObject;
            _mShow = show.Get();
            // The show value is read once above; later changes arrive here and mark the node dirty
            // only if the parent is already active and the node is not already dirty.
            _slot1 = show.MapAction(delegate(bool v) {
                _mShow = v;
                if (!_showDirty && _parent != null && _parent._active) {
                    SetDirty();
                }
            });
        }

        // root object
        public XObj(U width, U height, double padL, double padR, double padT, double padB, Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle,
            double opacity, int z, Anchor alignment, string id, bool needUnityObject) {
            Width = width;
            Height = height;
            _padL = padL;
            _padR = padR;
            _padT = padT;
            _padB = padB;
            Block = layout == Layout.Block;
            _anchor = anchor ?? Anchor.Middle;
            _alignment = alignment ?? Anchor.Middle;
            X = x;
            Y = y;
            ScaleX = scaleX;
            ScaleY = scaleY;
            Angle = angle;
            Opacity = opacity;
            Z = z;
            Id = id;
            _needUnityObject = needUnityObject;
            // The root has no show property and no parent, so its requested visibility is fixed at
            // true.
            _mShow = true;
        }

        // -------------------------------------------
        //              Add
        // -------------------------------------------
        public void Add(IObj child) {
            XObj xChild = (XObj) child;
            // A child can join only once: both nodes must be alive and the child must have no
            // parent; otherwise the call returns after the assert without changing anything.
            bool ok = !_mDestroyed && !xChild._mDestroyed && xChild._parent == null;
            system.Assert.True(ok, "Bad operation");
            if (!ok) return;
            xChild._parent = this;
            // A child added under a scroll container takes that scroll for its whole subtree.
            if (CurScroll != null) {
                xChild.SetScrollRec(CurScroll);
            }

            if (xChild.Block) {
                if (BChildren == null) {
                    BChildren = new FList();
                }

                BChildren.Add(xChild);
            } else {
                if (FChildren == null) {
                    FChildren = new FList();
                }

                FChildren.Add(xChild);
            }

            // Under an active parent the child is queued for a visibility check; under an inactive
            // parent it is picked up when the parent turns on, because TurnOn walks all children.
            if (_active) {
                xChild.SetDirty();
            }
        }

        private void SetScrollRec(XScroll scroll) {
            // Overwrites the scroll reference on this node and on every descendant.
            CurScroll = scroll;
            for (int i = BChildren.Count - 1; i >= 0; i--) {
                BChildren[i].SetScrollRec(scroll);
            }

            for (int i = FChildren.Count - 1; i >= 0; i--) {
                FChildren[i].SetScrollRec(scroll);
            }
        }

        // -------------------------------------------
        //              Register event 
        // -------------------------------------------
        private void SetDirty() {
            // Registers the node and marks every ancestor dirty, so UpdateShow can settle
            // ancestors first; a node registered twice returns early the second time, because
            // settling clears _showDirty.
            _sReg.Add(this);
            _showDirty = true;
            for (XObj cur = _parent; cur != null; cur = cur._parent) {
                cur._showDirty = true;
            }
        }

        public void Add(IDynamicNode node) {
            // The node is attached before it is kept, and every kept node is destroyed together
            // with this object.
            node.AttachToParent(this);
            if (_dynamicNodes == null) _dynamicNodes = new List<IDynamicNode>();
            _dynamicNodes.Add(node);
        }

        // -------------------------------------------
        //              Detach
        // -------------------------------------------
        public void Destroy() {
            system.Assert.True(!_mDestroyed, "Object is destroyed");
            // A repeated Destroy is reported by the assert and then ignored.
            if (_mDestroyed) return;
            _mDestroyed = true;
            _showDirty = false;
            if (_slot1 != null) _slot1.Destroy();
            if (_slot2 != null) _slot2.Destroy();
            // Matrices go back to the pool now; any wrapper is released only in the next
            // UpdateComponents, through the unmake queue, if the node was active.
            ObjPool.DisposeMx(_localMx);
            ObjPool.DisposeMx(WorldMx);
            _localMx = null;
            WorldMx = null;
            if (_active) {
                UnmakeQueue.Add(this);
            }

            // Removes this node from the parent's list; the child loops below rely on the same
            // step happening in each child.
            if (Block) {
                _parent.BChildren.Remove(this);
            } else {
                _parent.FChildren.Remove(this);
            }

            _parent = null;
            if (_dynamicNodes != null) {
                foreach (var node in _dynamicNodes) {
                    node.Destroy();
                }
            }

            // Children are walked from the end because each child's Destroy removes it from this
            // list, which would shift later indices in a forward loop.
            for (int i = BChildren.Count - 1; i >= 0; i--) {
                XObj obj = BChildren[i];
                if (!obj._mDestroyed) {
                    obj.Destroy();
                }
            }

            for (int i = FChildren.Count - 1; i >= 0; i--) {
                XObj obj = FChildren[i];
                if (!obj._mDestroyed) {
                    obj.Destroy();
                }
            }
        }

        // -------------------------------------------
        //              Update Show
        // -------------------------------------------
        // start at top and update show states, recursively for childs if needed
        public static void ProcessVisibility() {
            // Each registered node settles its own chain of ancestors; entries already settled by
            // an earlier one return at once.
            for (int i = 0; i < _sReg.Count; i++) {
                _sReg[i].UpdateShow();
            }

            _sReg.Clear();
        }

        private void UpdateShow() {
            if (!_showDirty) return;
            // The parent's active state must be final before it decides this node, so a dirty
            // parent is settled first, recursing up the chain.
            if (_parent._showDirty) {
                _parent.UpdateShow();
            }

            // need is false under an inactive parent even when this node's own show is true.
            bool need = _mShow && _parent._active;
            if (need != _active) {
                // propagate down the hierarchy
                if (need)
                    TurnOn();
                else
                    ShutDown();
            } else {
                // Nothing changes, so only the flag is cleared; TurnOn and ShutDown clear it
                // themselves on the other path.
                _showDirty = false;
            }
        }

        private void TurnOn() {
            _active = true;
            _realZ = Z > 100 ? Z : _parent._realZ + Z;
            RealOpacity = _parent.RealOpacity * _opacity;
            // Queued so UpdateComponents gives it a wrapper; children are turned on only when
            // their own show is true, and their depth and opacity build on the values just set
            // here.
            MakeQueue.Add(this);
            _showDirty = false;
            if (BChildren != null) {
                for (int i = 0; i < BChildren.Count; i++) {
                    if (BChildren[i]._mShow) {
                        BChildren[i].TurnOn();
                    }
                }
            }

            if (FChildren != null) {
                for (int i = 0; i < FChildren.Count; i++) {
                    if (FChildren[i]._mShow) {
                        FChildren[i].TurnOn();
                    }
                }
            }
        }

        private void ShutDown() {
            _active = false;
            // Queued so UpdateComponents releases its wrapper; only active children are shut down,
            // so descendants that are already inactive are not queued.
            UnmakeQueue.Add(this);
            _showDirty = false;
            if (BChildren != null) {
                for (int i = 0; i < BChildren.Count; i++) {
                    if (BChildren[i]._active) {
                        BChildren[i].ShutDown();
                    }
                }
            }

            if (FChildren != null) {
                for (int i = 0; i < FChildren.Count; i++) {
                    if (FChildren[i]._active) {
                        FChildren[i].ShutDown();
                    }
                }
            }
        }

        // -------------------------------------------
        //              Create / destroy GameObjects
        // -------------------------------------------
        public static void UpdateComponents() {
            // Releases run before acquisitions, so wrappers returned to XPool here can be reused
            // by nodes turned on in the same pass, and a node turned off and on again between
            // calls ends up holding a wrapper.
            for (int i = 0; i < UnmakeQueue.Count; i++) {
                XObj obj = UnmakeQueue[i];
                if (obj._needUnityObject) {
                    obj.OnDestroy();
                    obj.Wrap.Destroy();
                    obj.Wrap = null;
                }
            }

            UnmakeQueue.Clear();
            for (int i = 0; i < MakeQueue.Count; i++) {
                XObj obj = MakeQueue[i];
                if (obj._needUnityObject) {
                    // The wrapper is placed at the node's effective depth, and OnConfigure lets
                    // the subclass set up its components.
                    obj.Wrap = XPool.Get(obj.GetComponentType(), obj._realZ);
                    obj.OnConfigure(obj.Wrap);
                    // Caches are reset so ApplyProcessing compares against the new wrapper's
                    // state; the width sentinel -1 differs from any non-negative width, so the
                    // next size check writes sizeDelta.
                    obj._lastAngle = 0;
                    obj._localPosCache = new Vector3(0, 0, 0);
                    obj._localScaleCache = new Vector3(0, 0, 1);
                    obj._lastRealW = -1;
                    obj._lastRealH = 0;
                }
            }

            MakeQueue.Clear();
        }

        // -------------------------------------------
        //              Prerender
        // -------------------------------------------
        protected static void PreRender() {
            // Calls BeforeRender on every queued node, in queue order.
            for (int i = 0; i < PrerenderQueue.Count; i++) {
                PrerenderQueue[i].BeforeRender();
            }
        }

        protected virtual void BeforeRender() {
        }

        // -------------------------------------------
        //              Make / dispose Unity Components
        // -------------------------------------------
        protected virtual void OnConfigure(XWrap wrap) {
        }

        protected virtual void OnDestroy() {
        }

        // -------------------------------------------
        //              Accessors
        // -------------------------------------------
        public virtual int GetComponentType() {
            // Called only for nodes that need a Unity object; its value selects the XPool stack
            // and component set, so subclasses override it.
            throw new System.InvalidOperationException("Cannot instanciate XObj directly");
        }

        public GameObject GetGo() {
            // Works only while a wrapper is attached, that is, between UpdateComponents making the
            // node and unmaking it.
            return Wrap.Go;
        }
        public double X { get; set; }
        public double Y { get; set; }
        public int Z {
            get { return _z; }
            set {
                // On an active node a new Z recomputes the effective depth now; on an inactive
                // node TurnOn picks it up.
                _z = value;
                if (_active) {
                    OnZChanged();
                }
            }
        }

        private void OnZChanged() {
            int realZ = Z > 100 ? Z : _parent._realZ + Z;
            // Propagation stops wherever the effective depth is unchanged; a child with Z above
            // 100 recomputes the same value and stops there.
            if (realZ != _realZ) {
                _realZ = realZ;
                if (_needUnityObject) {
                    // Re-sorts the wrapper's sibling order through the ZTree.
                    Wrap.SetZ(_realZ);
                }

                for (int i = 0; i < BChildren.Count; i++) {
                    if (BChildren[i]._active) {
                        BChildren[i].OnZChanged();
                    }
                }

                for (int i = 0; i < FChildren.Count; i++) {
                    if (FChildren[i]._active) {
                        FChildren[i].OnZChanged();
                    }
                }
            }
        }

        public double ScaleX { get; set; } /// scale X
        public double ScaleY { get; set; } /// scale Y
        public double Angle { get; set; } /// rotation in degrees. Positive = clockwise

        private double _opacity = 1;

        public double Opacity {
            get { return _opacity; }
            set {
                // On an active node the change reaches all active descendants now; otherwise
                // TurnOn computes RealOpacity.
                _opacity = value;
                if (_active) {
                    OnOpacityChanged();
                }
            }
        }

        private void OnOpacityChanged() {
            // Unlike OnZChanged, this always walks all active descendants, because each stored
            // product depends on the parent's product.
            RealOpacity = _parent.RealOpacity * _opacity;
            if (_needUnityObject) {
                // Subclasses apply RealOpacity to their components here.
                OpacityChanged();
            }

            for (int i = 0; i < BChildren.Count; i++) {
                if (BChildren[i]._active) {
                    BChildren[i].OnOpacityChanged();
                }
            }

            for (int i = 0; i < FChildren.Count; i++) {
                if (FChildren[i]._active) {
                    FChildren[i].OnOpacityChanged();
                }
            }
        }

        protected virtual void OpacityChanged() {
        }

        public double ScreenX {
            get { return WorldMx.GetPos()[0]; }
        }

        public double ScreenY {
            // Returns the world y with its sign flipped, because layout y grows downward.
            get { return -WorldMx.GetPos()[1]; }
        }

        /// <summary>
        /// Indexer form for building trees inline: it adds each non-null node and returns this, as
        /// in parent[a, b].
        /// </summary>
        public IObj this[params IObj[] nodes] {
            get {
                foreach (IObj node in nodes) {
                    if (node != null) Add(node);
                }

                return this;
            }
        }

        public IObj this[IDynamicNode node] {
            get {
                Add(node);
                return this;
            }
        }

        /// <summary>
        /// Returns this node rather than the parent, so a chain of calls continues on this node.
        /// </summary>
        public IObj AddTo(IObj parent) {
            parent.Add(this);
            return this;
        }

        public IObj Add(params IObj[] nodes) {
            foreach (IObj node in nodes) {
                Add(node);
            }
            return this;
        }

        // -------------------------------------------
        //              Rendering layout processing 
        // -------------------------------------------
        protected virtual double DefaultWidth() {
            return 0;
        }

        protected virtual double DefaultHeight() {
            return 0;
        }

        protected virtual double ProcessWidth(double parentWidth) {
            // Content width: block children that don't follow the parent are measured with width
            // 0, the widest is taken and padding is added; e.g. children of 40 and 60 with padding
            // 5 and 5 give 70.
            if (Width.IsContent) {
                double max = 0;
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active || child.Width.IsParent) continue;
                        double curWidth = child.ProcessWidth(0);
                        if (curWidth > max) {
                            max = curWidth;
                        }
                    }
                }

                _realW = max + _padL + _padR;
                // Parent-sized block children then get the inner width found above, 60 in that
                // example.
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active || !child.Width.IsParent) continue;
                        child.ProcessWidth(max);
                    }
                }
            } else if (Width.IsParent) {
                // Takes whatever the parent passed in, and block children get that width minus
                // this node's padding.
                _realW = parentWidth;
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child.ProcessWidth(_realW - _padL - _padR);
                    }
                }
            } else if (Width.IsNumeric) {
                // U converts implicitly to double here, and the fixed width minus padding is
                // passed on.
                _realW = Width;
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child.ProcessWidth(_realW - _padL - _padR);
                    }
                }
            } else if (Width.IsDefault) {
                // Subclasses supply their natural width through DefaultWidth; the base gives 0.
                _realW = DefaultWidth();
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child.ProcessWidth(_realW - _padL - _padR);
                    }
                }
            }

            // Free children get the full width rather than the padded inner width, and they are
            // laid out once this node's width is known.
            if (FChildren != null) {
                for (int i = 0; i < FChildren.Count; i++) {
                    XObj child = FChildren[i];
                    if (!child._active) continue;
                    child.ProcessWidth(_realW);
                }
            }

            return _realW;
        }

        protected virtual double ProcessHeight(double parentHeight) {
            // Same rules as ProcessWidth, applied to heights with top and bottom padding.
            if (Height.IsContent) {
                double max = 0;
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active || child.Height.IsParent) continue;
                        double curHeight = child.ProcessHeight(0);
                        if (curHeight > max) {
                            max = curHeight;
                        }
                    }
                }

                _realH = max + _padT + _padB;
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active || !child.Height.IsParent) continue;
                        child.ProcessHeight(max);
                    }
                }
            } else if (Height.IsParent) {
                _realH = parentHeight;
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child.ProcessHeight(_realH - _padT - _padB);
                    }
                }
            } else if (Height.IsNumeric) {
                _realH = Height;
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child.ProcessHeight(_realH - _padT - _padB);
                    }
                }
            } else if (Height.IsDefault) {
                _realH = DefaultHeight();
                if (BChildren != null) {
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child.ProcessHeight(_realH - _padT - _padB);
                    }
                }
            }

            if (FChildren != null) {
                for (int i = 0; i < FChildren.Count; i++) {
                    XObj child = FChildren[i];
                    if (!child._active) continue;
                    child.ProcessHeight(_realH);
                }
            }

            return _realH;
        }

        protected virtual void ProcessX() {
            if (BChildren != null) {
                int count = BChildren.Count;
                // Block children are aligned inside the padded box, with x measured from this
                // node's centre; e.g. width 100, left padding 10 and a child 20 wide give a left
                // edge of -40 and a child centre of -30.
                if (_alignment.IsLeft) {
                    double left = -_realW / 2 + _padL;
                    for (int i = 0; i < count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child._realX = left + child._realW / 2;
                    }
                } else if (_alignment.IsRight) {
                    double right = _realW / 2 - _padR;
                    for (int i = 0; i < count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child._realX = right - child._realW / 2;
                    }
                } else {
                    // Centred children are shifted by half the difference in padding, e.g. 10 on
                    // the left and 4 on the right give 3.
                    double middle = (_padL - _padR) / 2;
                    for (int i = 0; i < count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child._realX = middle;
                    }
                }

                // Each block child then positions its own children.
                for (int i = 0; i < count; i++) {
                    XObj child = BChildren[i];
                    child.ProcessX();
                }
            }

            if (FChildren != null) {
                for (int i = FChildren.Count, j = 0; j < i; j++) {
                    XObj child = FChildren.Items[j];

                    if (!child._active) continue;
                    // A left-anchored free child's X is measured inward from the left edge, a
                    // right-anchored one's inward from the right edge, and any other from the
                    // centre; e.g. width 100, a child 20 wide and X 5 anchored right give 50 - 10
                    // - 5 = 35.
                    if (child._anchor.IsLeft) {
                        child._realX = -_realW / 2 + child._realW / 2 + child.X;
                    } else if (child._anchor.IsRight) {
                        child._realX = _realW / 2 - child._realW / 2 - child.X;
                    } else {
                        child._realX = child.X;
                    }

                    child.ProcessX();
                }
            }
        }

        protected virtual void ProcessY() {
            if (BChildren != null) {
                // Same scheme as ProcessX, with y growing downward: top alignment starts at
                // -_realH/2 plus the top padding, and bottom alignment at +_realH/2 minus the
                // bottom padding.
                if (_alignment.IsTop) {
                    double top = -_realH / 2 + _padT;
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child._realY = top + child._realH / 2;
                    }
                } else if (_alignment.IsBottom) {
                    double bot = _realH / 2 - _padB;
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child._realY = bot - child._realH / 2;
                    }
                } else {
                    double middle = (_padT - _padB) / 2;
                    for (int i = 0; i < BChildren.Count; i++) {
                        XObj child = BChildren[i];
                        if (!child._active) continue;
                        child._realY = middle;
                    }
                }

                for (int i = 0; i < BChildren.Count; i++) {
                    XObj child = BChildren[i];
                    child.ProcessY();
                }
            }

            if (FChildren != null) {
                for (int i = 0; i < FChildren.Count; i++) {
                    XObj child = FChildren[i];
                    if (!child._active) continue;
                    // Top-anchored free children move down by Y from the top edge, and
                    // bottom-anchored ones move up by Y from the bottom edge.
                    if (child._anchor.IsTop) {
                        child._realY = -_realH / 2 + child._realH / 2 + child.Y;
                    } else if (child._anchor.IsBottom) {
                        child._realY = _realH / 2 - child._realH / 2 - child.Y;
                    } else {
                        child._realY = child.Y;
                    }

                    child.ProcessY();
                }
            }
        }

        // because C# does not allow access to protected fields of other objects
        protected double RealW(XObj obj) {
            return obj._realW;
        }

        protected double RealH(XObj obj) {
            return obj._realH;
        }

        protected void RealX(XObj child, double value) {
            child._realX = value;
        }

        protected void RealY(XObj child, double value) {
            child._realY = value;
        }

        protected bool Active(XObj obj) {
            return obj._active;
        }


        /// <summary>
        /// These let subclasses that override the layout passes run the same passes on other nodes.
        /// </summary>
        protected double ProcessWidthFor(XObj obj, double value) {
            return obj.ProcessWidth(value);
        }

        protected void ProcessXFor(XObj obj) {
            obj.ProcessX();
        }

        protected double ProcessHeightFor(XObj obj, double value) {
            return obj.ProcessHeight(value);
        }

        protected void ProcessYFor(XObj obj) {
            obj.ProcessY();
        }

        // -------------------------------------------
        //              Change real unity components
        // -------------------------------------------
        private readonly bool _needUnityObject;
        /// <summary>
        /// Last world angle written to the wrapper; it is reset to 0 for a fresh wrapper, whose
        /// rotation XWrap.Activate clears.
        /// </summary>
        private double _lastAngle;

        protected virtual void ApplyProcessing(Mx world) {
            // Builds the local matrix from the layout centre, scale and angle, then combines it
            // with the parent's world matrix into WorldMx, which the children use as their parent
            // matrix.
            _localMx.Of(_realX, _realY, ScaleX, ScaleY, Angle);
            _localMx.MulTo(world, WorldMx);
            // Only active children are updated, and the children's transforms are written before
            // this node's own.
            if (BChildren != null) {
                for (int i = 0; i < BChildren.Count; i++) {
                    XObj child = BChildren.Items[i];
                    if (!child._active) continue;
                    child.ApplyProcessing(WorldMx);
                }
            }

            if (FChildren != null) {
                for (int i = 0; i < FChildren.Count; i++) {
                    XObj child = FChildren.Items[i];
                    if (!child._active) continue;
                    child.ApplyProcessing(WorldMx);
                }
            }

            // World values are written as the wrapper's local values because XPool parents every
            // non-root wrapper directly to the UI root's RectTransform; positions (through
            // GetPosCached) and sizes use Ui._scale.
            if (_needUnityObject) {
                Vector3 newPos = WorldMx.GetPosCached(Ui._scale);
                // Only x and y are compared, and each write is skipped when the cached value
                // matches.
                if (_localPosCache.x != newPos.x || _localPosCache.y != newPos.y) {
                    Wrap.Transform.localPosition = newPos;
                    _localPosCache.x = newPos.x;
                    _localPosCache.y = newPos.y;
                }

                Vector3 newScale = WorldMx.GetScale();
                if (_localScaleCache.x != newScale.x || _localScaleCache.y != newScale.y) {
                    Wrap.Transform.localScale = newScale;
                    _localScaleCache.x = newScale.x;
                    _localScaleCache.y = newScale.y;
                }
                double curAngle = WorldMx.GetAngle();
                if (curAngle != _lastAngle) {
                    Wrap.Transform.localEulerAngles = new Vector3(0, 0, (float) WorldMx.GetAngle());
                    _lastAngle = curAngle;
                }

                // sizeDelta uses the un-transformed size, while scale and rotation reach Unity
                // through localScale and localEulerAngles.
                if (_realW != _lastRealW || _realH != _lastRealH) {
                    Wrap.Transform.sizeDelta =
                        new Vector2((float) (_realW * Ui._scale), (float) (_realH * Ui._scale));
                    _lastRealW = _realW;
                    _lastRealH = _realH;
                }
            }
        }

        // -------------------------------------------
        //              Touch / Raycast
        // -------------------------------------------
        private bool RectHit(double x0, double y0) {
            // Destroyed nodes never hit. The box is centred on the world origin and uses the
            // un-transformed size, so scale and rotation do not change it.
            if (_mDestroyed) return false;

            double ox = WorldMx.X();
            double oy = WorldMx.Y();
            double w2 = _realW / 2;
            double h2 = _realH / 2;
            return x0 >= ox - w2 && x0 <= ox + w2 && y0 >= oy - h2 && y0 <= oy + h2;
        }

        /// <summary>
        /// z is the best depth found so far: the node answers only if its effective depth is
        /// higher, the point lies in its box and, inside a scroll, also in the scroll's box; e.g.
        /// with z 5, a hit at depth 7 returns 7, and depth 5 returns -1.
        /// </summary>
        public int TryRaycast(double x0, double y0, int z) {
            if (_realZ <= z) return -1; // occluded
            return (RectHit(x0, y0) && (CurScroll == null || CurScroll == this || CurScroll.RectHit(x0, y0)))
                ? _realZ
                : -1;
        }
    }
}
