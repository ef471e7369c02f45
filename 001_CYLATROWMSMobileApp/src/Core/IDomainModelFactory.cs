/*
 * Contract for creating a domain model of a requested reference type implementing IDomainModel.
 */
using CYLATRO.WMS.MobileApp.Domain;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IDomainModelFactory
    {
        TDomainModelType CreateDomainModel<TDomainModelType>() where TDomainModelType : class, IDomainModel;
    }
}
