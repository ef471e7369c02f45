// Stand-in for Mono.Android's Android.Views, Android.Views.InputMethods, Android.Widget, Android.Text, Android.Graphics
// (with .Drawables) and the Android Support library's ContextCompat/DrawableCompat: the view members 003's renderers
// and keyboard code call. Nothing is drawn; a Toast's text is kept in Toast.ShownTexts for the host to show.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Views
{
    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Menu = 82
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    [Flags]
    public enum KeyEventFlags
    {
        LongPress = 0x80
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            this.Action = action;
            this.KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }

        public int RepeatCount { get; private set; }

        public KeyEventFlags Flags { get; private set; }

        public bool IsLongPress => (this.Flags & KeyEventFlags.LongPress) != 0;

        /// <summary>
        /// The same key event repeated, e.g. held down: a long press carries KeyEventFlags.LongPress.
        /// </summary>
        public static KeyEvent ChangeTimeRepeat(KeyEvent e, long eventTime, int newRepeat, KeyEventFlags newFlags)
        {
            // eventTime is ignored and the copy carries no time. Android stamps the new event with
            // the given time.
            return new KeyEvent(e.Action, e.KeyCode) { RepeatCount = newRepeat, Flags = newFlags };
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }

    public class MotionEvent : Java.Lang.Object
    {
        private readonly float x;

        public MotionEvent(MotionEventActions action, float x)
        {
            this.Action = action;
            this.x = x;
        }

        public MotionEventActions Action { get; }

        public float GetX()
        {
            return this.x;
        }
    }

    public interface IMenu
    {
    }

    public class View : Java.Lang.Object
    {
        private IOnTouchListener touchListener;

        public View(Context context)
        {
            this.Context = context;
        }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public Context Context { get; }

        /// <summary>
        /// This is always the view itself, where Android returns the topmost view of its hierarchy.
        /// </summary>
        public View RootView => this;

        public int Height { get; set; }

        public int Width { get; set; }

        public bool HasFocus { get; private set; }

        public IBinder WindowToken => null;

        public Drawable Background { get; set; } = new Drawable();

        public ColorStateList BackgroundTintList { get; set; }

        public void GetWindowVisibleDisplayFrame(Rect outRect)
        {
            // Only Bottom is set, to this view's Height. Android fills all four edges with the
            // window's visible area.
            outRect.Bottom = this.Height;
        }

        public void ClearFocus()
        {
            this.SetFocus(false);
        }

        public void SetOnTouchListener(IOnTouchListener listener)
        {
            // The listener is stored but nothing here ever calls it. Android hands it each touch
            // event.
            this.touchListener = listener;
        }

        public virtual bool DispatchKeyEventPreIme(KeyEvent e)
        {
            return false;
        }

        private void SetFocus(bool focus)
        {
            if (this.HasFocus == focus)
            {
                return;
            }

            this.HasFocus = focus;
            this.FocusChange?.Invoke(this, new FocusChangeEventArgs(focus));
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                this.HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View
    {
        public ViewGroup(Context context) : base(context)
        {
        }
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    /// <summary>
    /// There is no soft keyboard to show or hide.
    /// </summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            // No keyboard is touched and false always comes back, where Android acts on the
            // request.
            return false;
        }

        public bool ShowSoftInput(Android.Views.View view, ShowFlags flags)
        {
            return false;
        }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text)
        {
            this.Text = text;
        }

        public string Text { get; }
    }
}

namespace Android.Widget
{
    public class TextView : Android.Views.View
    {
        private readonly Drawable[] compoundDrawables = new Drawable[4];
        private string text = string.Empty;

        public TextView(Context context) : base(context)
        {
        }

        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;

        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value ?? string.Empty;
                this.TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(this.text));
            }
        }

        public Drawable[] GetCompoundDrawables()
        {
            return (Drawable[])this.compoundDrawables.Clone();
        }

        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(Drawable start, Drawable top, Drawable end, Drawable bottom)
        {
            this.compoundDrawables[0] = start;
            this.compoundDrawables[1] = top;
            this.compoundDrawables[2] = end;
            this.compoundDrawables[3] = bottom;
        }

        /// <summary>
        /// Resource id 0 means no drawable.
        /// </summary>
        public void SetCompoundDrawablesRelativeWithIntrinsicBounds(int start, int top, int end, int bottom)
        {
            // Any nonzero id gives a blank Drawable rather than the resource Android would load.
            this.SetCompoundDrawablesRelativeWithIntrinsicBounds(
                start == 0 ? null : new Drawable(),
                top == 0 ? null : new Drawable(),
                end == 0 ? null : new Drawable(),
                bottom == 0 ? null : new Drawable());
        }

        public void SetSelectAllOnFocus(bool selectAllOnFocus)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public void SelectAll()
        {
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    /// <summary>
    /// A short message over the screen. Shown texts are kept, in order, for the host to display
    /// and clear.
    /// </summary>
    public class Toast : Java.Lang.Object
    {
        private Toast(string text, ToastLength duration)
        {
            this.Text = text;
            this.Duration = duration;
        }

        public static List<string> ShownTexts { get; } = new List<string>();

        public string Text { get; }

        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text, duration);
        }

        public void Show()
        {
            lock (ShownTexts)
            {
                ShownTexts.Add(this.Text);
            }
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a)
        {
            this.R = (byte)r;
            this.G = (byte)g;
            this.B = (byte)b;
            this.A = (byte)a;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public byte A { get; }
    }

    public class Rect : Java.Lang.Object
    {
        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public int Width()
        {
            return this.Right - this.Left;
        }
    }

    public class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            SrcAtop = 9
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; } = new Rect();

        public int IntrinsicWidth { get; set; } = 48;

        public int IntrinsicHeight { get; set; } = 48;

        public void SetBounds(int left, int top, int right, int bottom)
        {
            this.Bounds.Left = left;
            this.Bounds.Top = top;
            this.Bounds.Right = right;
            this.Bounds.Bottom = bottom;
        }

        /// <summary>
        /// The body is empty, so no colour filter is applied, unlike Android.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode)
        {
        }
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static global::Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id)
        {
            // The id is ignored and every call returns a new blank Drawable, where Android loads
            // the resource with that id.
            return new global::Android.Graphics.Drawables.Drawable();
        }
    }
}

namespace Android.Support.V4.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static global::Android.Graphics.Drawables.Drawable Wrap(global::Android.Graphics.Drawables.Drawable drawable)
        {
            return drawable;
        }

        /// <summary>
        /// The body is empty, so the tint is never applied, unlike the support library.
        /// </summary>
        public static void SetTintList(global::Android.Graphics.Drawables.Drawable drawable, ColorStateList tint)
        {
        }
    }
}
