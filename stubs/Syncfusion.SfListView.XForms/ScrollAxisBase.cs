// Stands in for Syncfusion.GridCommon.ScrollAxis.ScrollAxisBase and ScrollChangedEventArgs
// (Syncfusion.SfListView.XForms): the rows' scroll position, which tells of every change.
using System;

namespace Syncfusion.GridCommon.ScrollAxis
{
    public class ScrollAxisBase
    {
        public event EventHandler<ScrollChangedEventArgs> Changed;

        public int LastBodyVisibleLineIndex { get; private set; }

        internal void ScrollTo(int lastBodyVisibleLineIndex)
        {
            LastBodyVisibleLineIndex = lastBodyVisibleLineIndex;
            Changed?.Invoke(this, new ScrollChangedEventArgs());
        }
    }

    public class ScrollChangedEventArgs : EventArgs
    {
    }
}
