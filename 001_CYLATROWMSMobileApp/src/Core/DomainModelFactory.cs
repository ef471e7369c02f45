/*
 * Creates domain models through the inherited instance factory, backed by a supplied service
 * provider. CreateDomainModel accepts only reference types implementing IDomainModel.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public class DomainModelFactory : InstanceFactoryBase, IDomainModelFactory
    {
        /// <param name="instanceFactory">Service provider to create instances from.</param>
        public DomainModelFactory(IServiceProvider instanceFactory) : base(instanceFactory)
        {
        }

        /// <inheritdoc />
        public TDomainModelType CreateDomainModel<TDomainModelType>() where TDomainModelType : class, IDomainModel
        {
            return CreateInstance<TDomainModelType>();
        }
    }
}
