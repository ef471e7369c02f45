#pragma warning disable 1591

namespace CYLATRO.WMS.MobileApp.Xamarin.Android
{
	/// <summary>
	/// Wrapper-Class für Zugriff auf Ressourcen-IDs und Update aktueller IDs
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		public partial class Style
		{
			/// <summary>
			/// Running UpdateIdValues on first use of Style brings the resource identifiers up to
			/// date before any of its values are read.
			/// </summary>
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			private Style()
			{
			}
		}

		/// <summary>
		/// These constants are compiled into callers, so the numbers only change through rebuilding
		/// the code that uses them.
		/// </summary>
		public class Xml
		{
			// aapt resource value: 0x7f080000
			public const int chart_palettes_dark_selected = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int chart_palettes_default_dark = 2131230721;
			
			// aapt resource value: 0x7f080002
			public const int chart_palettes_default_light = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int chart_palettes_light_selected = 2131230723;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}

			/// <summary>
			/// Holds identifiers only; never instantiated.
			/// </summary>
			private Xml()
			{
			}
		}
	}
}
