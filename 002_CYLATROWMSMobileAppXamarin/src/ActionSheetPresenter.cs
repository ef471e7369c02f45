/*
 * Shows an action sheet on the app's master-detail page, waits for the choice, then runs the
 * Action of the first button whose title equals the returned string, checking cancel, then
 * destruction, then the additional buttons in order.
 */
using CYLATRO.WMS.MobileApp.Core;
using System;
using System.Linq;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
	public class ActionSheetPresenter : IActionSheetPresenter
	{
		private readonly App app;

		public ActionSheetPresenter(App app)
		{
			this.app = app;
		}

		public async void DisplayActionSheet(string title, ActionSheetButton cancelButton, ActionSheetButton destructionButton, params ActionSheetButton[] additionalButtons)
		{
			var result = await app.MasterDetailPage.DisplayActionSheet(title, cancelButton?.Title, destructionButton?.Title, additionalButtons?.Select((ab) => ab.Title).ToArray());

			// Matching is by title alone, so with duplicate titles the earlier-checked button
			// wins; each branch returns after invoking so at most one Action runs.
			if (cancelButton?.Title == result)
			{
				cancelButton?.Action?.Invoke();
				return;
			}

			if (destructionButton?.Title == result)
			{
				destructionButton?.Action?.Invoke();
				return;
			}

			if (additionalButtons != null)
			{
				foreach (var button in additionalButtons)
				{
					if (button?.Title == result)
					{
						button?.Action?.Invoke();
						return;
					}
				}
			}
		}
	}
}
