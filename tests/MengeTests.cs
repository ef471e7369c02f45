/*
 * Checks the quantity helpers under German culture. MengeParser reads a decimal comma and rounds,
 * and MengeFormatter renders plain quantities and place stock against a pick list. The static
 * MengenUtils rules classify quantities as decimal or as needing confirmation.
 */
using System;
using System.Globalization;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Utils;
using Xunit;

namespace CYLATRO.WMS.MobileApp.Tests
{
    public class MengeTests
    {
        private static readonly CultureInfo German = new CultureInfo("de-DE");

        [Fact]
        public void EnteredQuantityIsParsedInTheLocaleAndRoundedToFourDecimals()
        {
            var parser = new MengeParser(German);

            Assert.Equal(2.5, parser.ParseMenge("2,5"));
            // 1,23456 has 6 as its fifth decimal, so it rounds up to 1.2346.
            Assert.Equal(1.2346, parser.ParseMenge("1,23456"));
            Assert.Throws<FormatException>(() => parser.ParseMenge("zwei"));
            Assert.Throws<ArgumentNullException>(() => parser.ParseMenge(null));
        }

        [Fact]
        public void QuantityOnPlaceShowsWhatIsLeftAfterThePickList()
        {
            var formatter = new MengeFormatter(German);

            Assert.Equal("2,5", formatter.FormatMenge(2.5));
            // 10 on the place with 3 on the pick list shows the total over the remainder, 10/7.
            // With 0 on the list, only the total is shown.
            Assert.Equal("10/7", formatter.FormatMengeAufPlatz(10, 3));
            Assert.Equal("10", formatter.FormatMengeAufPlatz(10, 0));
        }

        [Fact]
        public void QuantityRulesForConfirmationAndDivisibleArticles()
        {
            Assert.False(MengenUtils.IsMengeDecimal(100));
            Assert.True(MengenUtils.IsMengeDecimal(1.5));
            Assert.False(MengenUtils.IsMengeBestaetigungspflichtig(1));
            // A quantity of zero needs confirmation and a quantity of one does not.
            Assert.True(MengenUtils.IsMengeBestaetigungspflichtig(0));
            Assert.True(MengenUtils.IsMengeEqualTo(3, 3));
        }
    }
}
