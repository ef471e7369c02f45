/*
 * Pairs a button caption with an optional callback for an action sheet; a null title always
 * throws, and the one-argument constructor leaves Action null.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class ActionSheetButton
    {
        public ActionSheetButton(string title, Action action)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));
            Action = action ?? throw new ArgumentNullException(nameof(action));
        }

        public ActionSheetButton(string title)
        {
            Title = title ?? throw new ArgumentNullException(nameof(title));
        }

        public string Title { get; }
        public Action Action { get; }
    }
}
