/*
 * Get-only record of one navigation stack entry: an id, page key, page container, view model and
 * owning process controller. The constructor validates every argument before storing anything, so
 * an entry never holds a null reference or a blank key; a key that is null, empty or whitespace
 * only throws ArgumentException, and a null page, view model or process controller throws
 * ArgumentNullException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    [ExcludeFromCodeCoverage()]
    internal class NavigationServiceInstanceContainer
    {
        public NavigationServiceInstanceContainer(Guid id, string pageKey, IViewModelContainer page, BaseViewModel viewModel, IProcessController processController)
        {
            if (string.IsNullOrWhiteSpace(pageKey))
            {
                throw new ArgumentException("you must provide a pagekey");
            }
            Id = id;
            PageKey = pageKey;
            Page = page ?? throw new ArgumentNullException(nameof(page));
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
            ProcessController = processController ?? throw new ArgumentNullException(nameof(processController));
        }
        public Guid Id { get; }
        public string PageKey { get; }
        public IViewModelContainer Page { get; }
        public BaseViewModel ViewModel { get; }
        public IProcessController ProcessController { get; }
    }
}
