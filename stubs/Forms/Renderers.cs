// Stand-in for Xamarin.Forms.Platform.Android: the renderer bases and stock renderers that the app's
// renderers derive from, Platform.CreateRendererWithContext and ColorExtensions. Each stock
// renderer makes its native control as Android does; the renderers are found through the real
// Xamarin.Forms Registrar.
using System;
using System.ComponentModel;
using Android.Content;
using Xamarin.Forms.Internals;
using AButton = Android.Widget.Button;
using AColor = Android.Graphics.Color;
using AEditText = Android.Widget.EditText;
using AImageView = Android.Widget.ImageView;
using ALinearLayout = Android.Widget.LinearLayout;
using AListView = Android.Widget.ListView;
using ASearchView = Android.Widget.SearchView;
using ATextView = Android.Widget.TextView;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;

namespace Xamarin.Forms.Platform.Android
{
    public interface IVisualElementRenderer : IRegisterable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public abstract class VisualElementRenderer<TElement> : AViewGroup, IVisualElementRenderer where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public AView View => this;

        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        /// <summary>Attaches the element: its property changes now reach OnElementPropertyChanged.</summary>
        public void SetElement(TElement element)
        {
            var oldElement = Element;
            if (oldElement != null)
                oldElement.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }

        /// <summary>Makes the native control the first time an element arrives.</summary>
        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null)
                SetNativeControl(CreateNativeControl());
        }

        protected abstract TNativeView CreateNativeControl();

        /// <summary>Replaces the child view with the given control, which follows the element's IsEnabled.</summary>
        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null)
                RemoveView(Control);
            Control = control;
            AddView(control);
            UpdateIsEnabled();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
                UpdateIsEnabled();
        }

        private void UpdateIsEnabled()
        {
            if (Control != null && Element != null)
                Control.Enabled = Element.IsEnabled;
        }
    }

    public class ButtonRenderer : ViewRenderer<Button, AButton>
    {
        public ButtonRenderer(Context context) : base(context) { }

        /// <summary>
        /// Text is copied only at creation; the Xamarin.Forms ButtonRenderer also applies Text
        /// changes made later, along with text colour and font.
        /// </summary>
        protected override AButton CreateNativeControl() => new AButton(Context) { Text = Element.Text };
    }

    public class LabelRenderer : ViewRenderer<Label, ATextView>
    {
        public LabelRenderer(Context context) : base(context) { }

        protected override ATextView CreateNativeControl() => new ATextView(Context) { Text = Element.Text };
    }

    public class SearchBarRenderer : ViewRenderer<SearchBar, ASearchView>
    {
        public SearchBarRenderer(Context context) : base(context) { }

        protected override ASearchView CreateNativeControl()
        {
            var searchView = new ASearchView(Context);
            searchView.SetQuery(Element.Text, false);
            return searchView;
        }
    }

    public class PickerRenderer : ViewRenderer<Picker, AEditText>
    {
        public PickerRenderer(Context context) : base(context) { }

        protected override AEditText CreateNativeControl() => new AEditText(Context);
    }

    public class DatePickerRenderer : ViewRenderer<DatePicker, AEditText>
    {
        public DatePickerRenderer(Context context) : base(context) { }

        protected override AEditText CreateNativeControl() => new AEditText(Context);
    }

    public class EntryRenderer : ViewRenderer<Entry, AEditText>
    {
        public EntryRenderer(Context context) : base(context) { }

        protected override AEditText CreateNativeControl() => new AEditText(Context);
    }

    public class ListViewRenderer : ViewRenderer<ListView, AListView>
    {
        public ListViewRenderer(Context context) : base(context) { }

        protected override AListView CreateNativeControl() => new AListView(Context);
    }

    public abstract class CellRenderer : IRegisterable
    {
        public AView GetCell(Cell item, AView convertView, AViewGroup parent, Context context) => GetCellCore(item, convertView, parent, context);

        protected abstract AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context);
    }

    public class SwitchCellRenderer : CellRenderer
    {
        /// <summary>The cell: an icon, then a layout whose first child is the title.</summary>
        protected override AView GetCellCore(Cell item, AView convertView, AViewGroup parent, Context context)
        {
            var text = new ALinearLayout(context);
            // Unlike the Xamarin.Forms SwitchCellView, this cell gets no Switch, only the icon and
            // the title layout.
            text.AddView(new ATextView(context) { Text = ((SwitchCell)item).Text });
            var cell = new ALinearLayout(context);
            cell.AddView(new AImageView(context));
            cell.AddView(text);
            return cell;
        }
    }

    public static class Platform
    {
        /// <summary>Makes the renderer that the registrar holds for the element (and its visual), or null.</summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            // When the registrar holds nothing for the element, the stub returns null;
            // Xamarin.Forms falls back to a DefaultRenderer instead.
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context);
            renderer?.SetElement(element);
            return renderer;
        }
    }

    public static class ColorExtensions
    {
        /// <summary>Each channel from 0..1 to 0..255; Color.Default, all -1, gives transparent black.</summary>
        public static AColor ToAndroid(this Color self) =>
            AColor.Argb(ToByte(self.A), ToByte(self.R), ToByte(self.G), ToByte(self.B));

        /// <summary>
        /// Clamps and rounds, so 0.5 gives 128; Xamarin.Forms casts 255 times the channel to a
        /// byte, which truncates.
        /// </summary>
        private static int ToByte(double channel) => (int)Math.Round(Math.Clamp(channel, 0, 1) * 255);
    }
}
