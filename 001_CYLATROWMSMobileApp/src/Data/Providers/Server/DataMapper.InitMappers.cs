/*
 * Registers AutoMapper type maps between the server transfer objects (the Mobile…Dto classes and
 * their key objects) and the app's model and local DTO classes, split into article, generic and
 * order setup methods of the partial DataMapper class. Maps from a server DTO into a model mostly
 * flatten a key object into its numeric id, using 0 when the key is null. Maps back to the server
 * DTO rebuild the key object from the model's Key value. Most pairs declare one direction with
 * CreateMap and the other through the CompleteMapping helper, and any member without an explicit
 * rule is filled by AutoMapper's same-name convention.
 */
using AutoMapper;
using CYLATRO.Data.Contracts;
using CYLATRO.Data.Contracts.Enums.Mobile;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Artikel;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Bestellung;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Image;
using CYLATRO.Data.Contracts.TransferObjects.WMS.Mobile.Result;
using CYLATRO.WMS.MobileApp.Data;
using CYLATRO.WMS.MobileApp.Data.TransferObjects.Common.Print;
using CYLATRO.WMS.MobileApp.Data.TransferObjects.WMS.Artikel;
using CYLATRO.WMS.MobileApp.Data.TransferObjects.WMS.Configuration;
using CYLATRO.WMS.MobileApp.Data.TransferObjects.WMS.Einstellungen;
using CYLATRO.WMS.MobileApp.Data.TransferObjects.WMS.Kommissionierung;
using CYLATRO.WMS.MobileApp.Data.TransferObjects.WMS.Result;
using CYLATRO.WMS.MobileApp.Data.TransferObjects.WMS.Session;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.Config;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.Kommissionierung;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Session;
using LieferantenBestellung = CYLATRO.WMS.MobileApp.Model.Bestellung.LieferantenBestellung;
using Session = CYLATRO.WMS.MobileApp.Model.Session.Session;
using WMSUser = CYLATRO.WMS.MobileApp.Model.Session.WMSUser;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Server
{
    public partial class DataMapper
    {
        /// <summary>
        /// Alle Mapper für Artikel Objekte müssen als Methode hier in dieser Methode aufgerufen werden
        /// </summary>
        private void InitArtikelMapper()
        {
            #region Artikel Mapper
            // Plain convention map between the two article-on-location DTO shapes; only same-named
            // members are copied.
            CreateMap<MobileArtikelWithLagerbestandInfoDto, ArtikelAufPlatzMitMhdChargenDto>();
            // The reverse direction collapses per-Wawi stock into single values read from the
            // Bestand entry indexed by LoginData.Instance.CurrentWawi.ID. The expression runs on
            // every Map call, so the Wawi selected at that moment decides the result, and a
            // logged-in CurrentWawi is a precondition. For example, with ID 1 both values come
            // from model.Bestand[1].
            CreateMap<ArtikelAufPlatzMitMhdChargenDto, MobileArtikelWithLagerbestandInfoDto>()
                .ForMember(dto => dto.Bestand, opt => opt.MapFrom(model => model.Bestand[LoginData.Instance.CurrentWawi.ID].Bestand))
                .ForMember(dto => dto.Verfuegbar, opt => opt.MapFrom(model => model.Bestand[LoginData.Instance.CurrentWawi.ID].Verfuegbar));
            // No member rules, so ChargeDto receives only same-named members by convention.
            CreateMap<ArtikelAufPlatzMitMhdChargenDto, ChargeDto>();

            // Wraps ChargeDto's single Bestand and Verfuegbar each into a one-element array, so an
            // object built here holds stock only at index 0. If it is then mapped on with the
            // per-Wawi map above, only a current Wawi ID of 0 finds an entry.
            CreateMap<ChargeDto, ArtikelAufPlatzMitMhdChargenDto>()
                .ForMember(dto => dto.Bestand, opt => opt.MapFrom(model => new Bestand[1] { model.Bestand }))
                .ForMember(dto => dto.Verfuegbar, opt => opt.MapFrom(model => new Bestand[1] { model.Verfuegbar }));

            // Convention maps in both directions with ArtikelDto, with no member rules.
            CreateMap<ArtikelAufPlatzMitMhdChargenDto, ArtikelDto>();
            CreateMap<ArtikelDto, ArtikelAufPlatzMitMhdChargenDto>();

            // Artikel
            CreateMap<MobileArtikelWithLagerbestandInfoDto, ArtikelAufPlatzMitMhdChargen>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel))
                .ForMember(dto => dto.Images, opt => opt.Ignore())
                .ForMember(dto => dto.Bestand, opt => opt.Ignore())
                .ForMember(dto => dto.Verfuegbar, opt => opt.Ignore());
            // Pairs with the map above. That map turns a null ArtikelKey into KArtikel 0 and skips
            // Images, Bestand and Verfuegbar, so AutoMapper leaves those members unset. This
            // direction rebuilds ArtikelKey as a new key object from the model's Key.
            CompleteMapping<ArtikelAufPlatzMitMhdChargen, MobileArtikelWithLagerbestandInfoDto>()
                        .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));


            // Name-only map to the article-on-location DTO; the per-Wawi Bestand gets no explicit
            // rule here.
            CreateMap<ArtikelAufPlatzMitMhdChargen, ArtikelAufPlatzMitMhdChargenDto>();


            // Uses the same key flattening, for example ArtikelKey null gives KArtikel 0 and
            // kArtikel 42 gives 42. Only Images is ignored here, so every other same-named member
            // is copied.
            CreateMap<MobileArtikelWithLagerbestandInfoDto, Artikel>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel))
                .ForMember(dto => dto.Images, opt => opt.Ignore());
            // Back to the server DTO, wrapping model.Key in a new ArtikelKey.
            CompleteMapping<Artikel, MobileArtikelWithLagerbestandInfoDto>()
                        .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
            // Convention map to the local ArtikelDto.
            CreateMap<Artikel, ArtikelDto>();


            // The error DTO gets the same null-to-0 key flattening, and no members are ignored.
            CreateMap<MobileArtikelErrorDto, ArtikelError>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel));
            // The reverse direction rebuilds ArtikelKey from the error model's Key.
            CompleteMapping<ArtikelError, MobileArtikelErrorDto>()
                        .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
            // ArtikelErrorDTO is a different type from MobileArtikelErrorDto and is mapped by name
            // only.
            CreateMap<ArtikelError, ArtikelErrorDTO>();

            #region Artikel Kommissionierung
            // Infos
            CreateMap<MobileArtikelWithLagerbestandInfoDto, ArtikelKommissionierungInfos>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel))
                .ForMember(dto => dto.Images, opt => opt.Ignore());
            // Reverse of the picking-info map above, which ignores only Images on the way in.
            CompleteMapping<ArtikelKommissionierungInfos, MobileArtikelWithLagerbestandInfoDto>()
                        .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));

            // Picking
            CreateMap<MobileArtikelWithLagerbestandInfoDto, ArtikelKommissionierungPicked>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel))
                .ForMember(dto => dto.Images, opt => opt.Ignore())
                .ForMember(dto => dto.Bestand, opt => opt.Ignore());
            // The inward picked-article map above also ignores Bestand, so stock from the server
            // DTO is not copied into this model.
            CompleteMapping<ArtikelKommissionierungPicked, MobileArtikelWithLagerbestandInfoDto>()
                        .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));

            // ReturnShipment
            CreateMap<MobileArtikelWithLagerbestandInfoDto, ArtikelKommissionierungReturnShipment>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel))
                .ForMember(dto => dto.Images, opt => opt.Ignore());
            // The return-shipment pair ignores only Images inward and rebuilds ArtikelKey outward.
            CompleteMapping<ArtikelKommissionierungReturnShipment, MobileArtikelWithLagerbestandInfoDto>()
                        .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));

            // MovedPosition
            CreateMap<MobileArtikelWithLagerbestandInfoDto, ArtikelVerschieben>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel))
                .ForMember(dto => dto.Images, opt => opt.Ignore())
                .ForMember(dto => dto.Bestand, opt => opt.Ignore());
            // Like the picked-article map, the inward move map ignores Images and Bestand, and the
            // outward direction rebuilds ArtikelKey from Key.
            CompleteMapping<ArtikelVerschieben, MobileArtikelWithLagerbestandInfoDto>()
                        .ForMember(dto => dto.ArtikelKey, opt => opt.MapFrom(model => new ArtikelKey(model.Key)));
            #endregion

            #region Artikel Inventur

            // InventurJob
            MapArtikelInventurMapper<MobileArtikelWithLagerbestandInfoDto, ArtikelInventurInventurjob>();

            // InventurStock
            CompleteMapping<MobileArtikelWithLagerbestandInfoDto, ArtikelInventurInventurStock>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel));

            // InventurDifference
            CompleteMapping<MobileArtikelWithLagerbestandInfoDto, ArtikelInventurDifference>()
                .ForMember(dto => dto.KArtikel, opt => opt.MapFrom(dto => dto.ArtikelKey == null ? 0 : dto.ArtikelKey.kArtikel));

            // DatenimportInventurJobPosition
            MapArtikelInventurMapper<MobileArtikelWithLagerbestandInfoDto, ArtikelInventurImportInventurJobPosition>();

            // LinkgingContainerVerschieben
            CreateMap<MobileArtikelWithLagerbestandInfoDto, ArtikelInventurVerschieben>();


            #endregion
            #endregion
        }

        /// <summary>
        /// Allgemein benötigte Mapper die es nicht in andere Kategorien wie Artikel oder Bestellung geschafft haben
        /// werden hier an diese Methode aufgerufen.
        /// </summary>
        private void InitGenericMapper()
        {
            #region MappingBild
            // Images get the same pattern: a null BildKey becomes KBild 0, otherwise its kBild is
            // copied.
            CreateMap<MobileImageDto, Image>()
            .ForMember(dto => dto.KBild, opt => opt.MapFrom(dto => dto.BildKey == null ? 0 : dto.BildKey.kBild));
            // The lambda parameter named dto here is the Image model, and its Key is wrapped in a
            // new BildKey.
            CreateMap<Image, MobileImageDto>()
             .ForMember(dto => dto.BildKey, opt => opt.MapFrom(dto => new BildKey(dto.Key)));
            #endregion

            #region MappingConfiguration
            // Print setup maps both ways by member name only.
            CreateMap<ComputerMobileMenuPrintSetupDto, Drucka>();
            CreateMap<Drucka, ComputerMobileMenuPrintSetupDto>();

            // Computer configuration maps both ways by member name only.
            CreateMap<ComputerConfigurationDto, WMSConfiguration>();
            CreateMap<WMSConfiguration, ComputerConfigurationDto>();
            #endregion

            #region MappingSession
            // The Session alias at the top selects the model Session type for both directions.
            CreateMap<SessionDto, Session>();
            CreateMap<Session, SessionDto>();

            // WMSUser also resolves through its alias, and both directions are convention only.
            CreateMap<WMSUserDto, WMSUser>();
            CreateMap<WMSUser, WMSUserDto>();
            #endregion
        }

        /// <summary>
        /// Alle Mapper für Bestellung Objekte müssen als Methode hier in dieser Methode aufgerufen werden
        /// </summary>
        private void InitBestellungMapper()
        {
            #region Bestellung/Kommissionierung

            #region Wareneingang Mapping

            // In this goods-receipt header map, the destination LieferantenBestellungKey is a
            // number filled from the key object's klieferantenBestellung, or 0 when the key is
            // null.
            CompleteMapping<MobileLieferantBestellungWareneingangDto, BestellungWareneingang.BestellungWareneingang>()
                .ForMember(dto => dto.LieferantenBestellungKey, opt => opt.MapFrom(dto => dto.LieferantenBestellungKey == null ? 0 : dto.LieferantenBestellungKey.klieferantenBestellung));

            // The position-level map flattens LieferantenBestellungPosKey to
            // kLieferantenBestellungPos the same way.
            CompleteMapping<MobileLieferantenBestellungWareneingangPosDto, BestellungWareneingang.BestellungWareneingangPos>()
                .ForMember(dto => dto.LieferantenBestellungPosKey, opt => opt.MapFrom(dto => dto.LieferantenBestellungPosKey == null ? 0 : dto.LieferantenBestellungPosKey.kLieferantenBestellungPos));

            #endregion Wareneingang

            #region Umlagerung Mapping

            // The same server DTO also maps to LieferantenBestellung further down, with the same
            // two rules for the order key and the supplier key.
            CompleteMapping<MobileLieferantenBestellungDto, BestellungUmlagerung>()
                .ForMember(dto => dto.LieferantenBestellungKey, opt => opt.MapFrom(dto => dto.LieferantenBestellungKey == null ? 0 : dto.LieferantenBestellungKey.klieferantenBestellung))
                .ForMember(dto => dto.LieferantenKey, opt => opt.MapFrom(dto => dto.LieferantenKey == null ? 0 : dto.LieferantenKey.kLieferant));

            // Flattens the rebooking position key, using 0 for null.
            CompleteMapping<MobileLieferantenBestellungPosDto, BestellungUmlagerungPos>()
                .ForMember(dto => dto.LieferantenBestellungPosKey, opt => opt.MapFrom(dto => dto.LieferantenBestellungPosKey == null ? 0 : dto.LieferantenBestellungPosKey.kLieferantenBestellungPos));

            #endregion Umlagerung Mapping

            #region BestellungKommissionierungMapping

            // Cart header: BestellungKey becomes its kBestellung number, or 0 when the key is
            // null.
            CompleteMapping<MobileBestellungKommissionierungManageCartDto, BestellungSteuerungManagerCart>()
                .ForMember(dto => dto.BestellungKey, opt => opt.MapFrom(dto => dto.BestellungKey == null ? 0 : dto.BestellungKey.kBestellung));

            // Cart position: BestellungsPosenKey becomes its kBestellPos number, or 0 when the key
            // is null.
            CompleteMapping<MobileBestellungKommissionierungManageCartPosDto, BestellungSteuerungManagerCartPos>()
                 .ForMember(dto => dto.BestellungsPosenKey, opt => opt.MapFrom(dto => dto.BestellungsPosenKey == null ? 0 : dto.BestellungsPosenKey.kBestellPos));

            #endregion

            #region MappingBestellungKommissionierung

            // Picking order header, flattened by the same rule into BestellungKey.
            CompleteMapping<MobileBestellungKommissionierungDto, BestellungKommissionierung.BestellungKommissionierung>()
                .ForMember(dto => dto.BestellungKey, opt => opt.MapFrom(dto => dto.BestellungKey == null ? 0 : dto.BestellungKey.kBestellung));

            // Picking position, with BestellungPosKey flattened to kBestellPos.
            CompleteMapping<MobileBestellungKommissionierungPosDto, BestellungKommissionierung.BestellungKommissionierungPos>()
                .ForMember(dto => dto.BestellungPosKey, opt => opt.MapFrom(dto => dto.BestellungPosKey == null ? 0 : dto.BestellungPosKey.kBestellPos));

            // Maps the picking model to the local DTO by name only, with no key rules.
            CreateMap<BestellungKommissionierung.BestellungKommissionierung, BestellungKommissionierungDto>();
            // Maps the position to its local DTO by name only.
            CreateMap<BestellungKommissionierungPos, BestellungKommissionierungPosDto>();

            #endregion

            #endregion Bestellung/Kommissionierung

            #region LieferantenBestellung

            // Both keys are flattened, with null giving 0, exactly as in the rebooking map above.
            CreateMap<MobileLieferantenBestellungDto, LieferantenBestellung>()
                .ForMember(dto => dto.LieferantenBestellungKey, opt => opt.MapFrom(dto => dto.LieferantenBestellungKey == null ? 0 : dto.LieferantenBestellungKey.klieferantenBestellung))
                .ForMember(dto => dto.LieferantenKey, opt => opt.MapFrom(dto => dto.LieferantenKey == null ? 0 : dto.LieferantenKey.kLieferant));
            // Rebuilds both key objects from the model's numbers. A server DTO with a null
            // LieferantenKey therefore becomes LieferantenKey 0 in the model, and comes back as a
            // LieferantKey built from 0 rather than null.
            CompleteMapping<LieferantenBestellung, MobileLieferantenBestellungDto>()
                .ForMember(dto => dto.LieferantenBestellungKey, opt => opt.MapFrom(model => new LieferantenBestellungKey(model.Key)))
                .ForMember(dto => dto.LieferantenKey, opt => opt.MapFrom(model => new LieferantKey(model.LieferantenKey)));

            #endregion
        }
    }
}
