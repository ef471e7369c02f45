using System.Collections.Generic;
using AutoMapper;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Benutzer;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Dashboard;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    public class DataMapperTests
    {
        // built as MobileClient builds it
        private static readonly IMapper Mapper = new MapperConfiguration(new DataMapper().ConfigureMapper).CreateMapper();

        [Fact]
        public void SessionInfoFromTheServerCarriesRightsAndOptions()
        {
            var dto = new MobileSessionInfoDto
            {
                BenutzerRechte = new List<int> { (int)Berechtigung.MobileRechtKey.Plusbuchung },
                Optionen = new MobileClientWarenLagerOptionsDto { IstWeEkEingabe = true },
            };

            var sessionInfo = Mapper.Map<SessionInfo>(dto);

            Assert.Equal(new[] { Berechtigung.MobileRechtKey.Plusbuchung }, sessionInfo.BenutzerRechte);
            Assert.True(sessionInfo.Optionen.IstWeEkEingabe);
        }

        [Fact]
        public void DashboardCountsFromTheServerMapToTheirCategories()
        {
            var dtos = new List<MobileCategoryDataDto<MobilePicklistenStatus>>
            {
                new MobileCategoryDataDto<MobilePicklistenStatus> { CategorieType = MobilePicklistenStatus.InBearbeitung, Value = 3 },
            };

            var data = Mapper.Map<List<CategoryData<PicklistenStatus>>>(dtos);

            Assert.Equal(PicklistenStatus.InBearbeitung, data[0].CategorieType);
            Assert.Equal(3, data[0].Value);
        }
    }
}
