/*
 * Shows alerts on the app's master-detail page and runs the supplied callback once the user closes
 * the alert.
 */
using CYLATRO.WMS.MobileApp.Core;
using System;
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin
{
	public class AlertPresenter : IAlertPresenter
	{
		private readonly App app;

		public AlertPresenter(App app)
		{
			this.app = app;
		}

		public async void DisplayAlert(string title, string message, string cancel, Action cancelAction)
		{
			await app.MasterDetailPage.DisplayAlert(title, message, cancel);

			cancelAction?.Invoke();
		}

		public async void DisplayAlert(string title, string message, string accept, Action acceptAction, string cancel, Action cancelAction)
		{
			// True means the accept button was chosen; any other outcome runs cancelAction, and
			// both run only after the dialog closes.
			if (await app.MasterDetailPage.DisplayAlert(title, message, accept, cancel))
			{
				acceptAction?.Invoke();
			}
			else
			{
				cancelAction?.Invoke();
			}
		}
	}
}
