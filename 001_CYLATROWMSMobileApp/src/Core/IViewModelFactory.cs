/*
 * Creates view models of a BaseViewModel subtype from an optional model object; the second
 * overload also takes an array of constructor types.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IViewModelFactory
    {
        TViewModelType CreateViewModel<TViewModelType>(object model = null) where TViewModelType : BaseViewModel;
        TViewModelType CreateViewModel<TViewModelType>(object model, Type[] constructorTypes) where TViewModelType : BaseViewModel;
    }
}
