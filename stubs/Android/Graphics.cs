// Stand-in for Mono.Android's Android.Graphics and Android.Graphics.Drawables: colours, colour
// filters and the drawables that the renderers build. Each drawable keeps what is set on it so a
// run can read it back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static Color Transparent => new Color(0);
        public static Color White => new Color(-1);

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public static Color Argb(int alpha, int red, int green, int blue) =>
            new Color((alpha & 0xFF) << 24 | (red & 0xFF) << 16 | (green & 0xFF) << 8 | (blue & 0xFF));

        public static Color Rgb(int red, int green, int blue) => Argb(255, red, green, blue);

        /// <summary>Parses #RRGGBB or #AARRGGBB, as Android does.</summary>
        public static Color ParseColor(string colorString)
        {
            var hex = colorString.StartsWith("#") ? colorString.Substring(1) : "";
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, NumberStyles.HexNumber, null, out var value))
                throw new ArgumentException("Unknown color: " + colorString);
            return new Color((int)(hex.Length == 6 ? value | 0xFF000000 : value));
        }

        public int ToArgb() => argb;

        public static implicit operator int(Color color) => color.argb;

        public override string ToString() => "#" + argb.ToString("X8");
    }

    public class PorterDuff
    {
        public enum Mode { SrcIn = 5, SrcAtop = 9 }
    }

    public class PorterDuffColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }
        public PorterDuff.Mode Mode { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        private int[] state = new int[0];

        public PorterDuffColorFilter ColorFilter { get; private set; }

        /// <summary>The drawable that shows for the current state; a plain drawable is itself.</summary>
        public virtual Drawable Current => this;

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);

        public bool SetState(int[] stateSet)
        {
            state = stateSet;
            return true;
        }

        public int[] GetState() => state;
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }

    public class GradientDrawable : Drawable
    {
        /// <summary>The fill, null while none is set.</summary>
        public Color? Color { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }
        public float CornerRadius { get; private set; }

        public void SetColor(int argb) => Color = new Color(argb);

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public void SetCornerRadius(float radius) => CornerRadius = radius;
    }

    public class StateListDrawable : Drawable
    {
        private readonly List<(int[] StateSet, Drawable Drawable)> entries = new List<(int[], Drawable)>();

        public void AddState(int[] stateSet, Drawable drawable) => entries.Add((stateSet, drawable));

        /// <summary>
        /// The first entry whose state set matches: every positive state present, every negated
        /// state absent. An empty set matches every state.
        /// </summary>
        public override Drawable Current =>
            entries.FirstOrDefault(entry => entry.StateSet.All(s => s < 0 ? !GetState().Contains(-s) : GetState().Contains(s))).Drawable;
    }
}
