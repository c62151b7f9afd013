#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("TotKArmor.Resource", IsApplication=true)]

namespace TotKArmor {
	
	
	public partial class Resource {
		
		public partial class Dimension {
			
			public const int text_size_medium = 0x7f050000;
			
			public const int text_size_small = 0x7f050001;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Id {
			
			public const int BannerLayout = 0x7f080000;
			
			public const int buttonArmor = 0x7f080001;
			
			public const int buttonBaseArmor = 0x7f080002;
			
			public const int buttonInventory = 0x7f080003;
			
			public const int buttonMain = 0x7f080004;
			
			public const int buttonMaterials = 0x7f080005;
			
			public const int buttonMaxArmor = 0x7f080006;
			
			public const int buttonNoArmor = 0x7f080007;
			
			public const int buttonQuit = 0x7f080008;
			
			public const int buttonResetArmor = 0x7f080009;
			
			public const int linearAHeader = 0x7f08000a;
			
			public const int linearMHeader = 0x7f08000b;
			
			public const int listArmors = 0x7f08000c;
			
			public const int listMaterials = 0x7f08000d;
			
			public const int textAttRes = 0x7f08000e;
			
			public const int textStats = 0x7f08000f;
			
			public const int textTest = 0x7f080010;
			
			public const int textTitle = 0x7f080011;
			
			public const int txtBonus = 0x7f080012;
			
			public const int txtItemName = 0x7f080013;
			
			public const int txtLevel = 0x7f080014;
			
			public const int txtM1 = 0x7f080015;
			
			public const int txtM2 = 0x7f080016;
			
			public const int txtM3 = 0x7f080017;
			
			public const int txtM4 = 0x7f080018;
			
			public const int txtMCount = 0x7f080019;
			
			public const int txtMName = 0x7f08001a;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			public const int activity_main = 0x7f0b0000;
			
			public const int myarmorlayout = 0x7f0b0001;
			
			public const int mymateriallayout = 0x7f0b0002;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			public const int app_name = 0x7f0e0000;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			public const int AppTheme = 0x7f0f0000;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
