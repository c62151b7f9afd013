/*
 * Runs the app's single screen, which tracks armor upgrade progress from two bundled asset files
 * and one save file. OnCreate loads the armor and material catalogs, then applies saved levels on
 * top, then shows summary counts. The buttons switch between a main summary, two filtered armor
 * lists and a material list by toggling view visibility rather than opening new screens. Armor
 * state is shared through GVars.ArmorList, which the reset buttons, the list views and the save
 * and load methods all read or change. Progress is written back to storage only when the Quit
 * button runs ClickQuit.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using AndroidX.AppCompat.App;
using System.IO;
using System.Linq;
using Android.Gms.Ads;

namespace TotKArmor
{
    /// <summary>
    /// Launcher activity; every view below lives in activity_main, and the "pages" are groups of
    /// these views that are shown or hidden together.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", MainLauncher = true)]
    public class MainActivity : AppCompatActivity
    {

        TextView textTitle; 
        TextView textStats;
        TextView textTest;
        TextView textAttRes;
        Button buttonResetArmor;
        Button buttonNoArmor;
        Button buttonBaseArmor;
        Button buttonMaxArmor;
        Button buttonQuit;
        Button buttonMain;  
        Button buttonInventory;
        Button buttonArmor;
        Button buttonMaterials;
        LinearLayout linearAHeader;
        LinearLayout linearMHeader;
        ListView listArmors;
        ListView listMaterials;
        /// <summary>
        /// Both adapters are rebuilt each time their list is shown, so they always reflect the
        /// current GVars lists.
        /// </summary>
        MyArmorAdapter armorAdapter;
        MyMaterialAdapter materialAdapter;
        AdView bannerAdView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Xamarin.Essentials is initialised here so that OnRequestPermissionsResult can
            // forward permission results to it.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            SetContentView(Resource.Layout.activity_main);

            // Hides the navigation bar as soon as the layout is set.
            HideNavigation();

            // The banner is built, passed to AdWrapper.CustomBuild, and only then attached to
            // BannerLayout.
            bannerAdView = AdWrapper.ConstructStandardBanner(this, AdSize.Banner, "ca-app-pub-0000000000000000/0000000000");
            AdWrapper.CustomBuild(bannerAdView);
            LinearLayout LayoutBanner = FindViewById<LinearLayout>(Resource.Id.BannerLayout);
            LayoutBanner.AddView(bannerAdView);



            textTitle = FindViewById<TextView>(Resource.Id.textTitle);
            textStats = FindViewById<TextView>(Resource.Id.textStats);
            textAttRes = FindViewById<TextView>(Resource.Id.textAttRes);
            linearAHeader = FindViewById<LinearLayout>(Resource.Id.linearAHeader);
            linearMHeader = FindViewById<LinearLayout>(Resource.Id.linearMHeader);
            listArmors = FindViewById<ListView>(Resource.Id.listArmors);
            listMaterials = FindViewById<ListView>(Resource.Id.listMaterials);
            textTest = FindViewById<TextView>(Resource.Id.textTest);
            buttonResetArmor = FindViewById<Button>(Resource.Id.buttonResetArmor);
            buttonNoArmor = FindViewById<Button>(Resource.Id.buttonNoArmor);
            buttonBaseArmor = FindViewById<Button>(Resource.Id.buttonBaseArmor);
            buttonMaxArmor = FindViewById<Button>(Resource.Id.buttonMaxArmor);
            buttonQuit = FindViewById<Button>(Resource.Id.buttonQuit);
            buttonMain = FindViewById<Button>(Resource.Id.buttonMain);  
            buttonInventory = FindViewById<Button>(Resource.Id.buttonInventory);
            buttonArmor = FindViewById<Button>(Resource.Id.buttonArmor);
            buttonMaterials = FindViewById<Button>(Resource.Id.buttonMaterials);


            // All four reset buttons share ClickResetArmor and differ only by type code: 0 opens
            // the choice buttons, and 1 to 3 apply a reset.
            buttonResetArmor.Click += (sender, e) =>
            {
                ClickResetArmor(0);
            };
            buttonNoArmor.Click += (sender, e) =>
            {
                ClickResetArmor(1);
            };
            buttonBaseArmor.Click += (sender, e) =>
            {
                ClickResetArmor(2);
            };
            buttonMaxArmor.Click += (sender, e) =>
            {
                ClickResetArmor(3);
            };
            buttonQuit.Click += (sender, e) =>
            {
                ClickQuit();
            };
            buttonMain.Click += (sender, e) =>
            {
                ShowMain();
            };
            buttonInventory.Click += (sender, e) =>
            {
                // Mode 1 is the inventory view and mode 2 the armor still to obtain; the same
                // number goes to the filter, adapter and click listener.
                ShowArmorList(1);
            };
            buttonArmor.Click += (sender, e) =>
            {
                ShowArmorList(2);
            };
            buttonMaterials.Click += (sender, e) =>
            {
                ShowMaterialList();
            };

            // Order matters: LoadArmors clears and refills ArmorList, so LoadList must run after
            // it, or saved levels would be overwritten or have no entries to match.
            LoadArmors();
            LoadMaterials();
            LoadList();

            // A negative Level means the armor is not owned, and 0 or above means owned. Example
            // with levels -1, 0, 2 and MaxLevel 4 each: have 2, to acquire 1, gained 2, remaining
            // 12 - 2 = 10, because MaxLevel is summed over unowned armor too.
            int countHave = GVars.ArmorList.Count(item => item.Level>=0);
            int countNew = GVars.ArmorList.Count(item => item.Level<0);
            int countUp = GVars.ArmorList.Where(item => item.Level>0).Sum(item => item.Level);
            int countMax = GVars.ArmorList.Sum(item => item.MaxLevel);
            textStats.Text = "Armor in Inventory: " + countHave.ToString() + 
                "\nArmor to Aquire: " + countNew.ToString() + 
                "\nUpgrades Gained: " + countUp.ToString() + 
                "\nUpgrades Remaining: " + (countMax - countUp).ToString();
        }

        public void HideNavigation()
        {
            // Above API 29 the WindowInsetsController hides the bar, and the null-conditional
            // skips this if none is available. Portrait lock is only requested on this branch.
            if (Build.VERSION.SdkInt > BuildVersionCodes.Q)
            {
                this.Window.InsetsController?.Hide(WindowInsets.Type.NavigationBars());
                RequestedOrientation = ScreenOrientation.Portrait;
            }
            else
            {
                View decorView = this.Window.DecorView;
                var uiOptions = (int)decorView.SystemUiVisibility;
                // OR-ing keeps any flags already set. ImmersiveSticky lets the bar come back
                // briefly on a swipe and hide again.
                uiOptions |= (int)(SystemUiFlags.HideNavigation | SystemUiFlags.Immersive | SystemUiFlags.ImmersiveSticky);
                decorView.SystemUiVisibility = (StatusBarVisibility)uiOptions;
            }
        }

        /// <summary>
        /// Every call first collapses the menu to just the reset button. Case 0 reverses that to
        /// show the three choices, so choosing one closes the menu again.
        /// </summary>
        public void ClickResetArmor(int type)
        {
            buttonResetArmor.Visibility = ViewStates.Visible;
            buttonNoArmor.Visibility = ViewStates.Gone;
            buttonBaseArmor.Visibility = ViewStates.Gone;
            buttonMaxArmor.Visibility = ViewStates.Gone;
            switch (type)
            {
                case 0:
                    buttonResetArmor.Visibility = ViewStates.Gone;
                    buttonNoArmor.Visibility = ViewStates.Visible;
                    buttonBaseArmor.Visibility = ViewStates.Visible;
                    buttonMaxArmor.Visibility = ViewStates.Visible;
                    break;
                case 1:
                    // Level -1 marks every armor as not owned, so SaveList will write none of
                    // them.
                    foreach (Armor item in GVars.ArmorList)
                    {
                        item.Level = -1;
                    };
                    break;
                case 2:
                    foreach (Armor item in GVars.ArmorList)
                    {
                        item.Level = 0;
                    };
                    break;
                case 3:
                    foreach (Armor item in GVars.ArmorList)
                    {
                        // Sets each armor to its own MaxLevel, which makes "Upgrades Remaining" 0.
                        item.Level = item.MaxLevel;
                    };
                    break;
                default:
                    break;
            }
            // Counts are recomputed even for type 0, where nothing changed, so the summary always
            // matches ArmorList.
            int countHave = GVars.ArmorList.Count(item => item.Level >= 0);
            int countNew = GVars.ArmorList.Count(item => item.Level < 0);
            int countUp = GVars.ArmorList.Where(item => item.Level > 0).Sum(item => item.Level);
            int countMax = GVars.ArmorList.Sum(item => item.MaxLevel);
            textStats.Text = "Armor in Inventory: " + countHave.ToString() +
                "\nArmor to Aquire: " + countNew.ToString() +
                "\nUpgrades Gained: " + countUp.ToString() +
                "\nUpgrades Remaining: " + (countMax - countUp).ToString();
        }

        /// <summary>
        /// In this class the only call to SaveList is here, so changes are written only when the
        /// user quits through this button.
        /// </summary>
        public void ClickQuit()
        {
            SaveList();
            Finish();
        }

        /// <summary>
        /// Each line of the Armors.txt asset, blank lines included, is handed unchanged to the
        /// Armor constructor, which does the parsing.
        /// </summary>
        public void LoadArmors()
        {
            string filename = "Armors.txt";
            string line = "";
            GVars.ArmorList.Clear();
            using (var reader = new StreamReader(Assets.Open(filename)))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    GVars.ArmorList.Add(new Armor(line)); 
                }
            }
        }

        /// <summary>
        /// Same pattern as LoadArmors, but for the Materials.txt asset and GVars.MaterialList.
        /// </summary>
        public void LoadMaterials()
        {
            string filename = "Materials.txt";
            string line = "";
            GVars.MaterialList.Clear();
            using (var reader = new StreamReader(Assets.Open(filename)))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    GVars.MaterialList.Add(new Material(line));
                }
            }
        }
        
        /// <summary>
        /// Writes one "Id|Level" line per owned armor (Level 0 or above). File.CreateText replaces
        /// any earlier file. Unowned armor is left out, so on the next load it keeps whatever level
        /// the Armor constructor gave it.
        /// </summary>
        public void SaveList()
        {
            string Filename = System.IO.Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "armorsave.txt");
            using (StreamWriter writer = File.CreateText(Filename))
            {
                foreach (Armor item in GVars.ArmorList)
                {
                    if (item.Level >= 0)
                    {
                        writer.WriteLine(item.Id.ToString() + "|" + item.Level.ToString());
                    }
                }
            }
        }

        public void LoadList()
        {
            string Filename = System.IO.Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "armorsave.txt");
            // With no save file, all armor keeps the levels read from the asset.
            if (Filename != null && File.Exists(Filename))
            {
                // The second argument makes the reader detect the encoding from a byte-order mark.
                using (StreamReader reader = new StreamReader(Filename, true))
                {
                    string str;
                    while ((str = reader.ReadLine()) != null)
                    {
                        // Lines without a "|" are skipped. A non-numeric field makes int.Parse
                        // throw, which ends the load partway through the file.
                        string[] arrArmor = str.Split("|");
                        if (arrArmor.Length > 1)
                        {
                            int armorId = int.Parse(arrArmor[0]);
                            int armorLevel = int.Parse(arrArmor[1]);
                            // Only the first armor with a matching Id is updated. Ids not in the
                            // catalog are ignored, and if an Id appears twice, the later line
                            // wins.
                            foreach (Armor item in GVars.ArmorList)
                            {
                                if (item.Id == armorId)
                                {
                                    item.Level = armorLevel;
                                    break;
                                }
                            }                         
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Restores the summary page with the reset menu collapsed and recomputes the counts, since
        /// list views may have changed levels.
        /// </summary>
        public void ShowMain()
        {
            linearAHeader.Visibility = ViewStates.Gone;
            listArmors.Visibility = ViewStates.Gone;
            linearMHeader.Visibility = ViewStates.Gone;
            listMaterials.Visibility = ViewStates.Gone;
            textStats.Visibility = ViewStates.Visible;
            buttonResetArmor.Visibility = ViewStates.Visible;
            buttonNoArmor.Visibility = ViewStates.Gone;
            buttonBaseArmor.Visibility = ViewStates.Gone;
            buttonMaxArmor.Visibility = ViewStates.Gone;
            buttonQuit.Visibility = ViewStates.Visible;
            textTest.Visibility = ViewStates.Visible;
            textTitle.Text = "Main";

            int countHave = GVars.ArmorList.Count(item => item.Level >= 0);
            int countNew = GVars.ArmorList.Count(item => item.Level < 0);
            int countUp = GVars.ArmorList.Where(item => item.Level > 0).Sum(item => item.Level);
            int countMax = GVars.ArmorList.Sum(item => item.MaxLevel);
            textStats.Text = "Armor in Inventory: " + countHave.ToString() +
                "\nArmor to Aquire: " + countNew.ToString() +
                "\nUpgrades Gained: " + countUp.ToString() +
                "\nUpgrades Remaining: " + (countMax - countUp).ToString();
        }

        /// <summary>
        /// Hides the summary and material views and shows the armor header and list. The header
        /// column reads "Attributes" for inventory and "Resources" otherwise.
        /// </summary>
        public void ShowArmorList(int mode)
        {
            linearAHeader.Visibility = ViewStates.Visible;
            listArmors.Visibility = ViewStates.Visible;
            linearMHeader.Visibility = ViewStates.Gone;
            listMaterials.Visibility = ViewStates.Gone;
            textStats.Visibility = ViewStates.Gone;
            buttonResetArmor.Visibility = ViewStates.Gone;
            buttonNoArmor.Visibility = ViewStates.Gone;
            buttonBaseArmor.Visibility = ViewStates.Gone;
            buttonMaxArmor.Visibility = ViewStates.Gone;
            buttonQuit.Visibility = ViewStates.Gone;
            textTest.Visibility = ViewStates.Gone;
            if (mode == 1)
            {
                textTitle.Text = "Inventory";
                textAttRes.Text = "Attributes";
            }
            else
            {
                textTitle.Text = "New Armor";
                textAttRes.Text = "Resources";
            }
            // FilterList must run before the adapter is built. The adapter and the click listener
            // both get the same GVars.FilteredArmorList and the same adapter instance, so the
            // listener can change items and refresh what is shown.
            GVars.FilterList(mode);
            armorAdapter = new MyArmorAdapter(this, GVars.FilteredArmorList, mode);
            listArmors.Adapter = armorAdapter;
            listArmors.OnItemClickListener = new MyArmorClickListener(GVars.FilteredArmorList, armorAdapter, mode);
        }

        /// <summary>
        /// Shows only the material header and list.
        /// </summary>
        public void ShowMaterialList()
        {
            linearAHeader.Visibility = ViewStates.Gone;
            listArmors.Visibility = ViewStates.Gone;
            linearMHeader.Visibility = ViewStates.Visible;
            listMaterials.Visibility = ViewStates.Visible;
            textStats.Visibility = ViewStates.Gone;
            buttonResetArmor.Visibility = ViewStates.Gone;
            buttonNoArmor.Visibility = ViewStates.Gone;
            buttonBaseArmor.Visibility = ViewStates.Gone;
            buttonMaxArmor.Visibility = ViewStates.Gone;
            buttonQuit.Visibility = ViewStates.Gone;
            textTest.Visibility = ViewStates.Gone;
            textTitle.Text = "Materials";
            // CountNeededMaterial runs before the adapter is built from
            // GVars.FilteredMaterialList, so the adapter gets whatever that call leaves in the
            // list for the current armor state.
            GVars.CountNeededMaterial();
            materialAdapter = new MyMaterialAdapter(this, GVars.FilteredMaterialList);
            listMaterials.Adapter = materialAdapter;
        }

        /// <summary>
        /// Passes permission results to Xamarin.Essentials first, then to the base activity.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
