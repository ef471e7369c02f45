/*
 * Pairs a value of the generic category type with a numeric value.
 */
namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public class CategoryData<TCategoryEnum> 
    {
        public TCategoryEnum CategorieType { get; set; }

        public double Value { get; set; }
    }
}
