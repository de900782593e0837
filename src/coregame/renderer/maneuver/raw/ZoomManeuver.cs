/*
 * Moves the field zoom toward its target by ZoomStep per Execute and never finishes, since Execute
 * always returns false. ToggleZoom, ZoomOut and ZoomToNormal only change the target; the stepping
 * happens in Execute.
 */
using coregame.engine.input;

namespace coregame.renderer.maneuver.raw
{
    public class ZoomManeuver : Maneuver
    {
        private readonly FieldController _controller;

        private const int ZoomNormal = 1000;
        private const int ZoomSmall = 500;
        private const int ZoomStep = 20;

        private int _targetZoom = ZoomNormal;
        private int _zoom = ZoomNormal;

        public ZoomManeuver(FieldController controller)
        {
            _controller = controller;
        }

        protected override void Init()
        {
        }

        public void ToggleZoom()
        {
            if (_targetZoom == ZoomNormal)
            {
                _targetZoom = ZoomSmall;
            }
            else
            {
                _targetZoom = ZoomNormal;
            }
        }

        public void ZoomOut()
        {
            _targetZoom = ZoomSmall;
        }

        public void ZoomToNormal()
        {
            _targetZoom = ZoomNormal;
        }

        protected override bool Execute()
        {
            if (_zoom != _targetZoom)
            {
                // The gap of 500 between the two levels is a multiple of 20, so _zoom lands
                // exactly on the target in 25 steps and does not overshoot.
                _zoom += _targetZoom > _zoom
                    ? ZoomStep
                    : -ZoomStep;

                // Maps the zoom to exp(1.38*(z/1000 - 1)). A value of 1000 gives 1, and 500 gives
                // exp(-0.69), about 0.5.
                _controller.SetZoom(System.Math.Exp(1.38 * (_zoom * 0.001 - 1)));
            }

            return false;
        }
    }
}
