/*
 * Builds view models by reflection, filling each constructor parameter either with the supplied
 * model object or with an instance created by the base factory. The public overloads only pick the
 * constructor: the first one reflection returns, or the one matching the given parameter types.
 * The private overload then walks that constructor's parameters in order and calls
 * Activator.CreateInstance with the collected arguments.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class ViewModelFactory : InstanceFactoryBase, IViewModelFactory
    {
        public ViewModelFactory(IServiceProvider instanceFactory) : base(instanceFactory)
        {
        }

        public TViewModelType CreateViewModel<TViewModelType>(object model = null) where TViewModelType : BaseViewModel
        {
            var constructor = typeof(TViewModelType).GetConstructors().First();
            return CreateViewModel<TViewModelType>(model, constructor);
        }

        public TViewModelType CreateViewModel<TViewModelType>(object model, Type[] constructorTypes) where TViewModelType : BaseViewModel
        {
            var constructor = typeof(TViewModelType).GetConstructor(constructorTypes);
            return CreateViewModel<TViewModelType>(model, constructor);
        }

        private TViewModelType CreateViewModel<TViewModelType>(object model, ConstructorInfo constructor) where TViewModelType : BaseViewModel
        {
            var modelType = typeof(TViewModelType);

            var parameters = new List<object>();

            foreach (var parameter in constructor.GetParameters())
            {
                // The model fills every parameter its type is assignable to, not just the first; a
                // model matching two object parameters is passed twice.
                if (model != null && parameter.ParameterType.IsAssignableFrom(model.GetType()))
                {
                    parameters.Add(model);
                    continue;
                }

                var instance = CreateInstance(parameter.ParameterType);
                parameters.Add(instance);
            }

            return (TViewModelType)Activator.CreateInstance(modelType, parameters.ToArray());
        }
    }
}
