/*
 * Android renderer for the DefaultEntry control that adds a clear button, custom Back-key handling
 * and suppression of the soft keyboard. OnElementChanged moves the TextChanged, FocusChange and
 * touch handlers to the current native field. Text and focus changes redraw the end-side clear
 * icon, and a touch on that icon empties the field. Focus changes and changes to the
 * KeyboardVisible setting start or stop a 20 ms timer that keeps hiding the soft keyboard while
 * KeyBoardShouldBeHidden holds. The element's text colour tints both the clear icon and the field
 * background.
 */
using System;
using System.ComponentModel;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Graphics.Drawable;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Xamarin.Android.Native;
using CYLATRO.WMS.MobileApp.Xamarin.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;

[assembly: ExportRenderer(typeof(DefaultEntry), typeof(DefaultEntryRenderer))]

namespace CYLATRO.WMS.MobileApp.Xamarin.Android.Native
{
    /// <summary>
    /// Also acts as its own touch listener, which SubscribeToEvents registers on the native field.
    /// </summary>
    public class DefaultEntryRenderer : EntryRenderer, AView.IOnTouchListener
    {
        private readonly Context context;
        private readonly KeyboardVisibilityChanger keyboardVisibilityChanger;
        private readonly ISettingsData settingsData;
        private readonly IViewModelContainerPresenter viewModelContainerPresenter;
        private readonly INavigationService navigationService;
        private Drawable clearButtonDrawable;
        private bool isClearButtonVisible;
        /// <summary>
        /// Created on the first start and reused afterwards; stopping only disables it, and it is
        /// disposed only in Dispose.
        /// </summary>
        private System.Timers.Timer timer;
        /// <summary>
        /// Set when a long Back press has toggled the menu, so the Up event ending that press does
        /// not also run the short-press actions.
        /// </summary>
        private bool ignoreNextKeyUpAction;
        /// <summary>
        /// Set by a touch on an unfocused field, so the focus change that touch causes skips the
        /// keyboard timer and hiding logic once.
        /// </summary>
        private bool ignoreNextFocusForKeyboard = false;

        public DefaultEntryRenderer(Context context) : base(context)
        {
            this.context = context ?? throw new ArgumentNullException(nameof(context));
            // Each service comes from the global ServiceProvider, and a null result throws. A
            // keyboard changer that is not a KeyboardVisibilityChanger also throws, because the
            // as-cast yields null.
            viewModelContainerPresenter = ServiceProvider.Instance.GetInstance<IViewModelContainerPresenter>() ?? throw new ArgumentException(nameof(viewModelContainerPresenter));
            navigationService = ServiceProvider.Instance.GetInstance<INavigationService>() ?? throw new ArgumentException(nameof(navigationService));
            keyboardVisibilityChanger = ServiceProvider.Instance.GetInstance<IKeyboardVisibilityChanger>() as KeyboardVisibilityChanger ?? throw new ArgumentException(nameof(KeyboardVisibilityChanger));
            settingsData = ServiceProvider.Instance.GetInstance<ISettingsData>() ?? throw new ArgumentException(nameof(ISettingsData));
            // Removed again in Dispose.
            settingsData.PropertyChanged += SettingsData_PropertyChanged;
            InitializeClearButtonDrawable();
        }

        /// <summary>
        /// Intercepts Back before the input method sees it and returns true for every Back event,
        /// so Back never reaches the keyboard or the page. On Up, a short press is resolved in this
        /// order: skip it after a long press, hide a visible keyboard, drop focus when auto-focus
        /// is off, go back one page, otherwise toggle the menu.
        /// </summary>
        public override bool DispatchKeyEventPreIme(KeyEvent e)
        {
            if (e.KeyCode == Keycode.Back)
            {
                if (e.IsLongPress)
                {
                    viewModelContainerPresenter.ToggleMenu();
                    ignoreNextKeyUpAction = true;
                }
                else if (e.Action == KeyEventActions.Up)
                {
                    if (ignoreNextKeyUpAction)
                    {
                        ignoreNextKeyUpAction = false;
                    }
                    else if (IsSoftKeyboardVisible())
                    {
                        keyboardVisibilityChanger.HideKeyboard();
                    }
                    else if (!settingsData.AutoFocusEnabled)
                    {
                        Control?.ClearFocus();
                    }
                    else if (navigationService.CanGoBack())
                    {
                        navigationService.GoBack(1);
                    }
                    else
                    {
                        viewModelContainerPresenter.ToggleMenu();
                    }
                }

                return true;
            }

            return base.DispatchKeyEventPreIme(e);
        }

        /// <summary>
        /// Returns true only when an Up lands on the clear icon, which consumes the touch. Every
        /// other case returns false, so the EditText still handles the touch normally.
        /// </summary>
        public bool OnTouch(AView v, MotionEvent e)
        {
            if (Control == null)
            {
                return false;
            }

            if (e.Action != MotionEventActions.Up)
            {
                return false;
            }

            // Any finger lift stops the hide timer. The timer restarts only on a later focus
            // change or setting change.
            StopKeyboardVisibilityTimer();

            if (!HasFocus)
            {
                ignoreNextFocusForKeyboard = true;
            }

            if (!isClearButtonVisible)
            {
                return false;
            }

            // Index 2 is the right-hand drawable, where the clear icon set by
            // UpdateCompoundDrawables appears in a left-to-right layout.
            var drawables = Control.GetCompoundDrawables();

            if (drawables.Length < 3)
            {
                return false;
            }

            if (drawables[2] == null)
            {
                return false;
            }

            // GetX and Width are both relative to the field itself, so the hit test does not
            // depend on where the field sits on screen.
            var clearButtonStart = Control.Width - drawables[2].Bounds.Width();

            if (e.GetX() < clearButtonStart)
            {
                return false;
            }

            // Clearing the text raises TextChanged, which hides the icon again.
            Control.Text = string.Empty;

            return true;
        }

        /// <summary>
        /// Disables and unhooks the timer before disposing it, then removes the settings handler
        /// added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Elapsed -= KeyboardVisibilityTimerTick;
                timer.Dispose();
                timer = null;
            }

            base.Dispose(disposing);

            if (settingsData != null)
            {
                settingsData.PropertyChanged -= SettingsData_PropertyChanged;
            }
        }

        /// <summary>
        /// Handlers come off the old native field before the base class may replace Control and go
        /// onto the new one afterwards, so a field never carries two copies.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            UnsubscribeFromEvents();
            base.OnElementChanged(e);
            SubscribeToEvents();

            if (e.NewElement is DefaultEntry defaultEntry)
            {
                UpdateStyle(defaultEntry);
            }

            // Select-all-on-focus is set only on first attachment, when there was no previous
            // element.
            if (e.OldElement == null)
            {
                if (Control is EditText editText)
                {
                    editText.SetSelectAllOnFocus(true);
                }
            }
        }

        /// <summary>
        /// Text changes bypass the base class. Native text is written only when it differs, so text
        /// that came from the field itself is not written back. A focused field then reselects all
        /// its text, so the next input replaces it.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Entry.TextProperty.PropertyName)
            {
                if (Control != null && Element != null && Control.Text != Element.Text)
                {
                    Control.Text = Element.Text;

                    if (Control is EditText editText && editText.HasFocus)
                    {
                        editText.SelectAll();
                    }
                }

                // Any Text change shows the keyboard unless the hiding rules currently apply.
                if (!KeyBoardShouldBeHidden())
                {
                    keyboardVisibilityChanger.ShowKeyboard();
                }
            }
            else
            {
                base.OnElementPropertyChanged(sender, e);

                // Other properties go to the base first; a TextColor change then retints the clear
                // icon and the background.
                if (e.PropertyName.Equals("TextColor"))
                {
                    if (sender is DefaultEntry defaultEntry)
                    {
                        UpdateStyle(defaultEntry);
                    }
                }
            }
        }

        /// <summary>
        /// One colour state list tints both the clear icon and the background. API 21 and later use
        /// BackgroundTintList, and older versions use a SrcAtop colour filter on the background
        /// drawable.
        /// </summary>
        private void UpdateStyle(DefaultEntry defaultEntry)
        {
            if (Control == null)
            {
                return;
            }

            var nativeColor = defaultEntry.TextColor.ToAndroid();
            var colorListStates = ColorStateList.ValueOf(nativeColor);

            DrawableCompat.SetTintList(clearButtonDrawable, colorListStates);

            if ((int)Build.VERSION.SdkInt >= 21)
            {
                Control.BackgroundTintList = colorListStates;
            }
            else
            {
                Control.Background.SetColorFilter(nativeColor, PorterDuff.Mode.SrcAtop);
            }
        }

        private void InitializeClearButtonDrawable()
        {
            // Wrapped so DrawableCompat tinting works on every API level, with bounds set to the
            // drawable's intrinsic size.
            var drawable = DrawableCompat.Wrap(ContextCompat.GetDrawable(context, Resource.Drawable.close));
            drawable.SetBounds(0, 0, drawable.IntrinsicWidth, drawable.IntrinsicHeight);
            clearButtonDrawable = drawable;
        }

        private void SubscribeToEvents()
        {
            if (Control == null)
            {
                return;
            }

            Control.TextChanged += EditText_TextChanged;
            Control.FocusChange += EditText_FocusChange;
            Control.SetOnTouchListener(this);
        }

        private void UnsubscribeFromEvents()
        {
            if (Control == null)
            {
                return;
            }

            Control.TextChanged -= EditText_TextChanged;
            Control.FocusChange -= EditText_FocusChange;
        }

        private void EditText_TextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            UpdateCompoundDrawables();
        }

        /// <summary>
        /// Redraws the icon first. Unless the focus came from a tap, it then starts or stops the
        /// hide timer and, on gaining focus, hides the keyboard at once. IsFocused is written back
        /// to the Forms element in every case, so the element's state follows the native field.
        /// </summary>
        private void EditText_FocusChange(object sender, AView.FocusChangeEventArgs e)
        {
            UpdateCompoundDrawables();

            if (ignoreNextFocusForKeyboard)
            {
                ignoreNextFocusForKeyboard = false;
            }
            else
            {
                UpdateKeyboardVisibilityTimer();

                if (e.HasFocus)
                {
                    UpdateKeyboardVisibility();
                }
            }

            if (Element is IElementController controller)
            {
                controller.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.HasFocus);
            }
        }

        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("KeyboardVisible"))
            {
                UpdateKeyboardVisibilityTimer();
            }
        }

        /// <summary>
        /// Keeps the timer running only while the keyboard should be hidden and stops it otherwise.
        /// </summary>
        private void UpdateKeyboardVisibilityTimer()
        {
            if (KeyBoardShouldBeHidden())
            {
                StartKeyboardVisibilityTimer();
            }
            else
            {
                StopKeyboardVisibilityTimer();
            }
        }

        private void StartKeyboardVisibilityTimer()
        {
            if (timer == null)
            {
                // Fires every 20 ms and keeps repeating until disabled.
                timer = new System.Timers.Timer(20);
                timer.Elapsed += KeyboardVisibilityTimerTick;
            }

            timer.Enabled = true;
        }

        private void StopKeyboardVisibilityTimer()
        {
            if (timer != null)
            {
                timer.Enabled = false;
            }
        }

        /// <summary>
        /// True only when the KeyboardVisible setting is off, the native field has focus, and the
        /// element is a DefaultEntry with KeyboardCanBeHiddenOnFocus set. It is false in every
        /// other case, including a null Control.
        /// </summary>
        private bool KeyBoardShouldBeHidden()
        {
            if (!settingsData.KeyboardVisible && Control != null && Control.HasFocus && Element is DefaultEntry defaultEntry)
            {
                return defaultEntry.KeyboardCanBeHiddenOnFocus;
            }

            return false;
        }

        /// <summary>
        /// Hides the keyboard only when it is measured as open, so ticks while it is closed do
        /// nothing.
        /// </summary>
        private void KeyboardVisibilityTimerTick(object source, System.Timers.ElapsedEventArgs e)
        {
            if (KeyBoardShouldBeHidden() && IsSoftKeyboardVisible())
            {
                keyboardVisibilityChanger.HideSoftKeyboard(HideSoftInputFlags.None, Control);
            }
        }

        private void UpdateKeyboardVisibility()
        {
            if (KeyBoardShouldBeHidden())
            {
                keyboardVisibilityChanger.HideSoftKeyboard(HideSoftInputFlags.None, Control);
            }
        }

        private void UpdateCompoundDrawables()
        {
            if (Control == null)
            {
                return;
            }

            // Visible only while focused with at least one character. Null text counts as hidden,
            // because the lifted comparison with null is false.
            isClearButtonVisible = Control.HasFocus && Control.Text?.Length > 0;

            if (isClearButtonVisible)
            {
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, clearButtonDrawable, null);
            }
            else
            {
                // Zero resource ids remove all four compound drawables.
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Treats the keyboard as open when the visible window frame ends more than 15% of the root
        /// height above the bottom. With a 1000 px root, a frame bottom of 600 gives diff 400 &gt;
        /// 150, so true; a bottom of 900 gives 100, so false.
        /// </summary>
        private bool IsSoftKeyboardVisible()
        {
            var r = new global::Android.Graphics.Rect();

            RootView.GetWindowVisibleDisplayFrame(r);
            int screenHeight = RootView.Height;

            int diff = screenHeight - r.Bottom;

            return diff > (screenHeight * 0.15);
        }
    }
}
