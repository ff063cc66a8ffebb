// Stand-in for the PDFTron PDFNet SDK's tool manager (pdftronprivate.PDF.Tools.ToolManager and the
// pdftron.PDF.Tools.ToolManager built on it): it takes the viewer's touch events and raises them to the app
// (single tap, move, up, pinch start, scroll). It has no annotation tools: it edits nothing.
using System;
using Android.Views;

namespace pdftronprivate.PDF.Tools
{
    public class ToolManager
    {
        public class SingleTapConfirmedEventArgs : EventArgs
        {
            public SingleTapConfirmedEventArgs(MotionEvent p0) { P0 = p0; }
            public MotionEvent P0 { get; private set; }
            public bool Handled { get; set; }
        }

        public class MoveEventArgs : EventArgs
        {
            public MoveEventArgs(MotionEvent p0, MotionEvent p1) { P0 = p0; P1 = p1; }
            public MotionEvent P0 { get; private set; }
            public MotionEvent P1 { get; private set; }
            public bool Handled { get; set; }
        }

        public class UpEventArgs : EventArgs
        {
            /// <summary>p1 is the kind of gesture that the touch ended.</summary>
            public UpEventArgs(MotionEvent p0, int p1) { P0 = p0; P1 = p1; }
            public MotionEvent P0 { get; private set; }
            public int P1 { get; private set; }
            public bool Handled { get; set; }
        }

        public class ScaleBeginEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }

        public class ScrollChangedEventArgs : EventArgs
        {
        }

        public event EventHandler<SingleTapConfirmedEventArgs> SingleTapConfirmed;
        public event EventHandler<MoveEventArgs> Move;
        public event EventHandler<UpEventArgs> Up;
        public event EventHandler<ScaleBeginEventArgs> ScaleBegin;
        public event EventHandler<ScrollChangedEventArgs> ScrollChanged;

        /// <summary>Gesture kinds passed with Up.</summary>
        internal const int PriorTap = 1, PriorScroll = 4;

        /// <summary>Each Raise returns true when a handler marked the event handled.</summary>
        internal bool RaiseSingleTapConfirmed(MotionEvent e)
        {
            var args = new SingleTapConfirmedEventArgs(e);
            var h = SingleTapConfirmed;
            if (h != null) h(this, args);
            return args.Handled;
        }

        internal bool RaiseMove(MotionEvent down, MotionEvent e)
        {
            var args = new MoveEventArgs(down, e);
            var h = Move;
            if (h != null) h(this, args);
            return args.Handled;
        }

        internal bool RaiseUp(MotionEvent e, int priorEvent)
        {
            var args = new UpEventArgs(e, priorEvent);
            var h = Up;
            if (h != null) h(this, args);
            return args.Handled;
        }

        internal bool RaiseScaleBegin()
        {
            var args = new ScaleBeginEventArgs();
            var h = ScaleBegin;
            if (h != null) h(this, args);
            return args.Handled;
        }

        internal void RaiseScrollChanged()
        {
            var h = ScrollChanged;
            if (h != null) h(this, new ScrollChangedEventArgs());
        }
    }
}

namespace pdftron.PDF.Tools
{
    public class ToolManager : pdftronprivate.PDF.Tools.ToolManager
    {
        readonly PDFViewCtrl view;

        public ToolManager(PDFViewCtrl pdfViewCtrl)
        {
            view = pdfViewCtrl;
        }
    }
}
