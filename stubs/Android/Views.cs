// Stand-in for Mono.Android's Android.Views: View and ViewGroup with the state the renderers set
// (padding, background, layout params, enabled, focus), kept so a run can read it back.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private Drawable background;
        private bool enabled = true;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public int Id { get; set; } = NoId;
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public bool Focusable { get; set; }
        public bool FocusedByDefault { get; set; }
        public bool IsFocused => Context.FocusedView == this;

        /// <summary>The background is told the view's state, so a state list shows the matching look.</summary>
        public Drawable Background
        {
            get => background;
            set
            {
                background = value;
                RefreshDrawableState();
            }
        }

        public bool Enabled
        {
            get => enabled;
            set
            {
                enabled = value;
                RefreshDrawableState();
            }
        }

        public void SetBackground(Drawable drawable) => Background = drawable;

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>
        /// Focus here depends on Focusable alone; Android also refuses focus to a view that is not
        /// visible or not enabled.
        /// </summary>
        public virtual bool RequestFocus()
        {
            if (!Focusable)
                return false;
            Context.FocusedView = this;
            return true;
        }

        /// <summary>
        /// The drawable state carries only state_enabled; Android also adds focused, pressed,
        /// window-focused and other states.
        /// </summary>
        private void RefreshDrawableState() =>
            background?.SetState(enabled ? new[] { Resource.Attribute.StateEnabled } : new int[0]);

        public virtual View FindViewById(int id) => id != NoId && id == Id ? this : null;
    }

    public abstract class ViewGroup : View
    {
        private readonly List<View> children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        /// <summary>A child without layout params gets the default ones, wrapping its content.</summary>
        public void AddView(View child)
        {
            child.LayoutParameters ??= new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
            // No parent check here; Android throws IllegalStateException when the child already
            // has a parent.
            children.Add(child);
        }

        public void RemoveView(View view) => children.Remove(view);

        public override View FindViewById(int id) =>
            base.FindViewById(id) ?? children.Select(child => child.FindViewById(id)).FirstOrDefault(found => found != null);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(LayoutParams source) : base(source.Width, source.Height) { }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }
}
