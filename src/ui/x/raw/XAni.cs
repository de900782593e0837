/*
 * Image component that plays a frame animation from an indexed sprite asset. It joins
 * PrerenderQueue when configured and leaves it when destroyed. Before each render it works out the
 * current frame from elapsed time, delay, frame rate and mode. It then sets the sprite, its size
 * and its pivot. The sprite size feeds DefaultWidth and DefaultHeight, so the layout follows the
 * current frame.
 */
using ui.assets;
using ui.q.types;
using ui.resolution;
using ui.x.core;
using ui.x.pool;
using ui.x.support;
using UnityEngine;
using UnityEngine.UI;

namespace ui.x.raw {
    public class XAni : XObj {
        private readonly AniConfig _config;
        private readonly string _assetKey;
        /// <summary>
        /// Read once from AssetManager at construction.
        /// </summary>
        private readonly int _numFrames;

        // UnityEngine objects
        private Image _image;

        private double _spriteW;
        private double _spriteH;

        private int _frame;
        /// <summary>
        /// Negative until the first render. From then on it holds the time the animation starts,
        /// Delay seconds after that first render.
        /// </summary>
        private double _startTime = -1;

        public XAni(AniConfig config, Layout layout, Anchor anchor, 
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, 
            string id, string assetKey) : base(U.Default, U.Default, 0, 0, 0, 0, 
            layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, Anchor.Middle, id, true) {
            _config = config;
            _assetKey = assetKey;
            _numFrames = AssetManager.FrameCount(assetKey);
        }

        protected override double DefaultWidth() {
            return _spriteW;
        }

        protected override double DefaultHeight() {
            return _spriteH;
        }

        protected override void OnConfigure(XWrap wrap) {
            _image = wrap.Image;
            _image.type = Image.Type.Simple;
            PrerenderQueue.Add(this);
        }

        protected override void OnDestroy() {
            // Re-enables the image, which BeforeRender may have switched off while no frame was
            // shown.
            _image.enabled = true;
            PrerenderQueue.Remove(this);
        }
        
        protected override void BeforeRender() {
            // compute frame
            if (_startTime < 0) {
                // Example: with Delay 0.5 and a first render at time 10, playback starts at 10.5,
                // and a render at 10.3 gives time -0.2 and hides the image.
                _startTime = Time.time + _config.Delay;
            }
            var time = Time.time - _startTime;
            
            // animation hasn't actually started yet
            if (time < 0) {
                _frame = -1;
            } else {
                // Example: at Fps 10 and 0.25 s elapsed, estFrame is 2. In Infinite mode with 8
                // frames, 1.0 s gives 10, and 10 % 8 = 2 wraps back.
                var estFrame = (int) (time * _config.Fps);
                if (_config.Mode == AniMode.Infinite) {
                    _frame = estFrame % _numFrames;
                } else if (estFrame >= _numFrames) {
                    // HideAfter
                    if (_config.Mode == AniMode.HideAfter) {
                        _frame = -1;
                    }
                } else {
                    _frame = estFrame;
                }
            }
            
            // adjust image
            if (_frame < 0) {
                _image.sprite = null;
                _image.enabled = false;
                // A hidden frame reports zero size to the layout.
                _spriteW = 0;
                _spriteH = 0;
            } else {
                var spr = AssetManager.GetSpriteIndexed(_assetKey, _frame);
                // Sprite pixels are divided by Ui.Scale to get layout units.
                _spriteW = spr.rect.width / Ui.Scale;
                _spriteH = spr.rect.height / Ui.Scale;
                // The pivot is set per frame as a fraction of the sprite rect; for example, a
                // pivot at (16, 8) on a 32×32 sprite gives (0.5, 0.25).
                _image.enabled = true;
                _image.sprite = spr;
                // hack to use different pivots
                Wrap.Transform.pivot = new Vector2(
                    spr.pivot.x / spr.rect.width, 
                    spr.pivot.y / spr.rect.height);
            }
        }
        
        public override int GetComponentType() {
            return XType.Image;
        }
    }
}
