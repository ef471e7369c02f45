#pragma warning disable 1591

namespace CYLATRO.WMS.MobileApp.Xamarin.Android {
	
	
	/// <summary>
	///  The resource ids the code uses that the other two pieces do not hold.
	/// </summary>
	public partial class Resource {
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int close = 2130837504;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f040000
			public const int Tabbar = 2130968576;
			
			// aapt resource value: 0x7f040001
			public const int Toolbar = 2130968577;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
	}
}
#pragma warning restore 1591
