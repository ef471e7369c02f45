/*
 * Checks the resource-backed localization through a provider that reads the app's two resource
 * sets under German culture. One test finds every EnumFormatter subclass by reflection and
 * requires non-blank text for each member of its enum. The other checks that server error texts
 * resolve, or fall back to the given default.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    public class LocalizationTests
    {
        private static ResourceLocalizationProvider CreateProvider()
        {
            // the same resource sets MobileClient registers
            return new ResourceLocalizationProvider("CYLATRO.WMS.MobileApp.Properties.Resources", "CYLATRO.WMS.MobileApp.Properties.ServerException", typeof(MobileClient).Assembly, new CultureInfo("de-DE"));
        }

        [Fact]
        public void EveryEnumFormatterGivesATextForEachMemberOfItsEnum()
        {
            var provider = CreateProvider();
            // Only concrete types whose direct base type is a closed EnumFormatter<T> match;
            // formatters deriving further down are not found.
            var formatterTypes = typeof(MobileClient).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(EnumFormatter<>))
                .ToList();

            // This lower bound stops the test from passing on an empty list if the query stops
            // matching.
            Assert.True(formatterTypes.Count >= 14);
            foreach (var formatterType in formatterTypes)
            {
                var enumType = formatterType.BaseType.GetGenericArguments()[0];
                // Requires each formatter to have a public constructor that takes the provider.
                var formatter = Activator.CreateInstance(formatterType, provider);
                var format = formatterType.GetMethod("FormatEnum");
                foreach (var value in Enum.GetValues(enumType))
                {
                    var text = (string)format.Invoke(formatter, new[] { value });
                    // The message names the formatter and enum member, so a failure shows which
                    // text is missing.
                    Assert.False(string.IsNullOrWhiteSpace(text), $"{formatterType.Name}: {enumType.Name}.{value}");
                }
            }
        }

        [Fact]
        public void ServerErrorTextsFallBackToTheGivenDefault()
        {
            var provider = CreateProvider();

            Assert.False(string.IsNullOrEmpty(provider.LocalizeServer("Stock_error")));
            // An unknown key yields the supplied default instead of a blank.
            Assert.Equal("Fehler", provider.LocalizeServerWithDefault("Unbekannte_Id", "Fehler"));
        }
    }
}
