/*
 * Checks the AutoMapper configuration that DataMapper supplies. It maps server transfer objects
 * into app models and app models back into transfer objects. Every test uses the one shared
 * Mapper, maps a single object or list, and asserts that the target fields hold the source values.
 * The cases cover session rights and options, generic dashboard category data, and keys that cross
 * under other names or into nested members.
 */
using System.Collections.Generic;
using AutoMapper;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Benutzer;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Dashboard;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Lieferant;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenBuchung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLagerPlatz;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Data.Providers.Server;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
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

            // The int list from the server must arrive as MobileRechtKey values. Assert.Equal
            // compares the sequences element by element, so count and order must match too.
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

            // Mapping the list needs the element map between the two closed generic category
            // types, including the conversion of MobilePicklistenStatus into PicklistenStatus.
            var data = Mapper.Map<List<CategoryData<PicklistenStatus>>>(dtos);

            Assert.Equal(PicklistenStatus.InBearbeitung, data[0].CategorieType);
            Assert.Equal(3, data[0].Value);
        }

        [Fact]
        public void KeysCrossUnderTheirOwnNamesOnEachSide()
        {
            // The server's LieferantKey arrives in the model's Key.
            Assert.Equal(7, Mapper.Map<Lieferant>(new MobileLieferantDto { LieferantKey = 7 }).Key);
            Assert.Equal(8, Mapper.Map<MobileEinlagerungDto>(new Einlagerung { LieferantenBestellungKey = 8 }).LieferantenBestellungKey);
            var pick = Mapper.Map<MobilePickArtikelInfoDto>(new PickArtikelInfo { BoxPlatzKey = 3, PicklistePosKey = 4 });
            // Distinct values 3 and 4 would catch the two keys being swapped.
            Assert.Equal((3, 4), (pick.BoxPlatzKey, pick.PicklistePosKey));
            // The model's flat Key lands in the kLagerPlatz member of the DTO's
            // WarenLagerPlatzKey.
            Assert.Equal(5, Mapper.Map<MobileWarenLagerPlatzDto>(new WarenLagerPlatz { Key = 5 }).WarenLagerPlatzKey.kLagerPlatz);
        }
    }
}
