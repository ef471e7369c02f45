/*
 * Drives the box-filling workflow. Start opens the pick-list selection page for the domain model
 * created in CreateDomainModel. Each non-null BoxenFuellenDaten update then moves the user to the
 * fill-boxes page, unless that page is already current. While the fill request is refreshing, a
 * progress dialog is shown under a fixed id, and the request's exceptions go to the shared
 * exception handler. UnRegisterEvents removes exactly what RegisterEvents adds.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen;

namespace CYLATRO.WMS.MobileApp.Domain.BoxenFuellen
{
  public class BoxenFuellenController : ProcessController
  {
    /// <summary>
    /// Show and Dismiss use the same id, so dismissing closes the dialog this controller opened.
    /// </summary>
    private const string FuelleBoxProgressDialogId = "BoxenFuellenController.FuelleBox";

    /// <summary>
    /// Holds the id returned by the navigation that opened the fill-boxes page and is Guid.Empty
    /// before that. It is compared with the current view model id to avoid stacking the page twice.
    /// </summary>
    private Guid fillBoxesPageId;

    public BoxenFuellenController(IDomainModelFactory domainModelFactory, IViewModelFactory viewModelFactory,
                                  INavigationService navigationService, IExceptionHandler exceptionHandler,
                                  ILocalizationProvider localizationProvider, ITextBroadcastService textBroadcastService,
                                  IAuthorizationDomain authorizationDomain, IAlertService alertService,
                                  IProgressService progressService, IPopupService popupNavigationService)
      : base(domainModelFactory, viewModelFactory, navigationService, exceptionHandler,
             localizationProvider, textBroadcastService, authorizationDomain, alertService, progressService, popupNavigationService)
    {
    }

    public BoxenFuellen CurrentBoxenFuellen { get; private set; }

    public override void Start()
    {
      base.Start();

      this.NavigateToSelectPickliste();
    }

    protected override void CreateDomainModel()
    {
      this.CurrentBoxenFuellen = this.DomainModelFactory.CreateDomainModel<BoxenFuellen>();
    }

    protected override void DestroyDomainModel()
    {
      this.CurrentBoxenFuellen = null;
    }

    /// <summary>
    /// Each subscription here has a matching removal in UnRegisterEvents. Adding one without the
    /// other would leave handlers attached to a discarded domain model.
    /// </summary>
    protected override void RegisterEvents()
    {
      this.CurrentBoxenFuellen.OnBoxenFuellenDataChanged += this.CurrentBoxenFuellenOnBoxenFuellenDataChanged;
      this.CurrentBoxenFuellen.FuelleBoxServiceRequest.OnThrewException += this.ExceptionHandler.HandleException;
      this.CurrentBoxenFuellen.FuelleBoxServiceRequest.OnIsRefreshingChanged += this.FuelleBoxServiceRequest_OnIsRefreshingChanged;
    }

    protected override void UnRegisterEvents()
    {
      this.CurrentBoxenFuellen.OnBoxenFuellenDataChanged -= this.CurrentBoxenFuellenOnBoxenFuellenDataChanged;
      this.CurrentBoxenFuellen.FuelleBoxServiceRequest.OnThrewException -= this.ExceptionHandler.HandleException;
      this.CurrentBoxenFuellen.FuelleBoxServiceRequest.OnIsRefreshingChanged -= this.FuelleBoxServiceRequest_OnIsRefreshingChanged;
    }

    private void FuelleBoxServiceRequest_OnIsRefreshingChanged(bool isRefreshing)
    {
      if (isRefreshing)
      {
        this.ProgressService.Show(FuelleBoxProgressDialogId);
      }
      else
      {
        this.ProgressService.Dismiss(FuelleBoxProgressDialogId);
      }
    }

    private void CurrentBoxenFuellenOnBoxenFuellenDataChanged()
    {
      // The domain model raises this event only for non-null data, so this check matters only for
      // other callers.
      if (this.CurrentBoxenFuellen.BoxenFuellenDaten == null)
      {
        return;
      }

      this.NavigateToFillBoxes();
    }

    private void NavigateToSelectPickliste()
    {
      var selectPicklisteViewModel = this.ViewModelFactory.CreateViewModel<SelectPicklisteViewModel>(this.CurrentBoxenFuellen);

      this.NavigateTo("BoxenFuellen.SelectPickliste", selectPicklisteViewModel, true);
    }

    private void NavigateToFillBoxes()
    {
      // The data changes again after every successful fill. If the fill-boxes page is already
      // showing, it is kept as is, so repeated fills do not push new pages.
      if (this.NavigationService.GetCurrentViewModelId().Equals(this.fillBoxesPageId))
      {
        return;
      }

      var fillBoxesViewModel = this.ViewModelFactory.CreateViewModel<FillBoxesViewModel>(this.CurrentBoxenFuellen);

      // The returned id is kept for the check above.
      this.fillBoxesPageId = this.NavigateTo("BoxenFuellen.FillBoxes", fillBoxesViewModel, false);
    }
  }
}
