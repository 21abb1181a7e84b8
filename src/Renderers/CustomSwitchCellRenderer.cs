/*
 * Recolors the title text of every SwitchCell with the app's MainColor resource each time a cell
 * view is built or recycled.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V4.Content.Res;
using Android.Views;
using Android.Widget;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using XColor = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(SwitchCell), typeof(CustomSwitchCellRenderer))]
namespace ConsumerApp.Droid.Renderers
{
    class CustomSwitchCellRenderer : SwitchCellRenderer
    {
        protected override AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
        {
            AView cell = base.GetCellCore(item, convertView, parent, context);
            // Relies on the base cell being a LinearLayout whose second child is a LinearLayout
            // holding the label first; any other layout makes these casts throw, with no catch
            // here.
            AView textLayout = ((LinearLayout)cell).GetChildAt(1);
            TextView textLabel = (TextView)((LinearLayout)textLayout).GetChildAt(0);
            textLabel.SetTextColor(new XColor(ResourcesCompat.GetColor(context.Resources, Resource.Color.MainColor, null)));
            return cell;
        }
    }
}
