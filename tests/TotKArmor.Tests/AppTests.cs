using System;
using System.IO;
using System.Linq;
using Android.Content.PM;
using Android.Gms.Ads;
using Android.Views;
using Android.Widget;
using TotKArmor;
using Xunit;

namespace TotKArmor.Tests
{
    /// <summary>Drives MainActivity as the launcher does, each test with an empty save folder.</summary>
    public class AppTests : IDisposable
    {
        /// <summary>
        /// The stats text with nothing owned is six pieces to acquire and 16 upgrades left. At full
        /// levels the counts swap: 6 owned and 16 gained, which is the sum 4+4+4+2+2+0 of the top
        /// levels the Quit test saves.
        /// </summary>
        const string NoArmorStats = "Armor in Inventory: 0\nArmor to Aquire: 6\nUpgrades Gained: 0\nUpgrades Remaining: 16";
        const string MaxArmorStats = "Armor in Inventory: 6\nArmor to Aquire: 0\nUpgrades Gained: 16\nUpgrades Remaining: 0";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder.
        /// </summary>
        readonly string saveFolder = Directory.CreateTempSubdirectory().FullName;

        public AppTests()
        {
            // The variable is process-wide, so this holds only because the assembly turns off
            // parallel test runs.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", saveFolder);
        }

        public void Dispose()
        {
            // Build.VERSION.SdkInt reads this variable on every access, so a test that sets 29
            // would otherwise leave later tests without an insets controller.
            Environment.SetEnvironmentVariable("ANDROID_API_LEVEL", null);
            Directory.Delete(saveFolder, true);
        }

        /// <summary>Starts the activity again in the same process, as a relaunch after Quit does.</summary>
        static MainActivity Start()
        {
            return (MainActivity)Launcher.Program.Start();
        }

        static void Tap(MainActivity app, params int[] ids)
        {
            foreach (int id in ids)
            {
                // A view with Gone visibility is still found and clicked, so a tap here does not
                // check that a user could reach the button. An unknown id gives null and throws.
                app.FindViewById<View>(id).PerformClick();
            }
        }

        static void TapRow(MainActivity app, int listId, int row)
        {
            var list = app.FindViewById<ListView>(listId);
            // The row number is also passed as the item id, where the launcher asks the adapter's
            // GetItemId.
            list.PerformItemClick(list.GetChildAt(row), row, row);
        }

        static string Text(MainActivity app, int id)
        {
            return app.FindViewById<TextView>(id).Text;
        }

        /// <summary>Each row's shown texts, joined by "|".</summary>
        static string[] Rows(MainActivity app, int listId)
        {
            var list = app.FindViewById<ListView>(listId);
            return Enumerable.Range(0, list.ChildCount).Select(i => Shown(list.GetChildAt(i))).ToArray();
        }

        static string Shown(View view)
        {
            // Recurses through the tree: a Gone view gives null and is dropped, a TextView gives
            // its text, and a group joins its children's results with "|". A row of name, level
            // and material views yields "Frost Helm|2|6 Frost Lizard Tail|…". Any other non-group
            // view fails the cast.
            return view.Visibility == ViewStates.Gone ? null
                : view is TextView text ? text.Text
                : string.Join("|", Enumerable.Range(0, ((ViewGroup)view).ChildCount)
                    .Select(i => Shown(((ViewGroup)view).GetChildAt(i))).Where(shown => shown != null));
        }

        [Fact]
        public void Start_ShowsMainWithStats_HidesNavigation_LoadsBanner()
        {
            MainActivity app = Start();

            Assert.Equal("Main", Text(app, Resource.Id.textTitle));
            Assert.Equal(NoArmorStats, Text(app, Resource.Id.textStats));
            Assert.Equal(ViewStates.Gone, app.FindViewById<ListView>(Resource.Id.listArmors).Visibility);
            // At the default API level 34 an insets controller exists, and the app is expected to
            // hide only the navigation bars through it.
            Assert.Equal(WindowInsets.Type.NavigationBars(), app.Window.InsetsController.HiddenTypes);
            Assert.Equal(ScreenOrientation.Portrait, app.RequestedOrientation);
            // The banner is the first child of BannerLayout, and IsLoading shows that LoadAd was
            // called on it.
            var banner = (AdView)app.FindViewById<LinearLayout>(Resource.Id.BannerLayout).GetChildAt(0);
            Assert.True(banner.IsLoading);
            Assert.Same(app, Xamarin.Essentials.Platform.CurrentActivity);
            // Nothing is asserted for the permissions result; the call only has to return without
            // throwing.
            app.OnRequestPermissionsResult(1, new string[0], new Permission[0]);

            // Below API 30 InsetsController is null, so the relaunch is expected to hide
            // navigation through the decor view's flags and leave orientation unspecified.
            Environment.SetEnvironmentVariable("ANDROID_API_LEVEL", "29");
            app = Start();
            Assert.Equal(SystemUiFlags.HideNavigation | SystemUiFlags.Immersive | SystemUiFlags.ImmersiveSticky,
                (SystemUiFlags)(int)app.Window.DecorView.SystemUiVisibility);
            Assert.Equal(ScreenOrientation.Unspecified, app.RequestedOrientation);
        }

        [Fact]
        public void Reset_OffersThreeChoices_EachSetsEveryLevelAndFoldsBack()
        {
            MainActivity app = Start();

            // Tapping reset hides the reset button and shows the choices. Picking one is expected
            // to bring reset back and hide the choices again.
            Tap(app, Resource.Id.buttonResetArmor);
            Assert.Equal(ViewStates.Gone, app.FindViewById<Button>(Resource.Id.buttonResetArmor).Visibility);
            Assert.Equal(ViewStates.Visible, app.FindViewById<Button>(Resource.Id.buttonMaxArmor).Visibility);
            Tap(app, Resource.Id.buttonMaxArmor);
            Assert.Equal(MaxArmorStats, Text(app, Resource.Id.textStats));
            Assert.Equal(ViewStates.Visible, app.FindViewById<Button>(Resource.Id.buttonResetArmor).Visibility);
            Assert.Equal(ViewStates.Gone, app.FindViewById<Button>(Resource.Id.buttonMaxArmor).Visibility);
            // The base choice owns every piece at level 0: all 6 are in inventory, no upgrades are
            // gained and all 16 remain.
            Tap(app, Resource.Id.buttonResetArmor, Resource.Id.buttonBaseArmor);
            Assert.Equal("Armor in Inventory: 6\nArmor to Aquire: 0\nUpgrades Gained: 0\nUpgrades Remaining: 16", Text(app, Resource.Id.textStats));
            Tap(app, Resource.Id.buttonResetArmor, Resource.Id.buttonNoArmor);
            Assert.Equal(NoArmorStats, Text(app, Resource.Id.textStats));
        }

        [Fact]
        public void Quit_SavesOwnedLevels_AndTheNextStartAppliesThem()
        {
            MainActivity app = Start();
            Tap(app, Resource.Id.buttonResetArmor, Resource.Id.buttonMaxArmor, Resource.Id.buttonInventory);
            // At full levels, row 5 is a piece whose top level is 0, so lowering it makes it
            // unowned. That is why the save below has no line for it.
            TapRow(app, Resource.Id.listArmors, 5);
            Tap(app, Resource.Id.buttonQuit);

            Assert.True(app.IsFinishing);
            string save = Path.Combine(saveFolder, "armorsave.txt");
            // Only owned pieces are saved, one "id|level" line each.
            Assert.Equal(new[] { "1|4", "2|4", "3|4", "4|2", "5|2" }, File.ReadAllLines(save));
            // The relaunch is expected to skip a line it cannot parse and an id that matches no
            // piece, leaving the five saved levels in force.
            File.AppendAllLines(save, new[] { "not a save line", "99|1" });
            app = Start();
            Assert.Equal("Armor in Inventory: 5\nArmor to Aquire: 1\nUpgrades Gained: 16\nUpgrades Remaining: 0", Text(app, Resource.Id.textStats));
            // A second Start in the same process must not add the materials to the static list
            // again.
            Assert.Equal(6, GVars.MaterialList.Count);
        }

        [Fact]
        public void Main_ShowsStatsRecomputedAfterListTaps()
        {
            MainActivity app = Start();
            Tap(app, Resource.Id.buttonArmor);
            TapRow(app, Resource.Id.listArmors, 0);
            // The first tap acquires Ranger Hood and the second raises it one level, giving 1
            // owned and 1 gained of 16.
            TapRow(app, Resource.Id.listArmors, 0);
            Tap(app, Resource.Id.buttonMain);

            Assert.Equal("Main", Text(app, Resource.Id.textTitle));
            Assert.Equal(ViewStates.Gone, app.FindViewById<ListView>(Resource.Id.listArmors).Visibility);
            Assert.Equal("Armor in Inventory: 1\nArmor to Aquire: 5\nUpgrades Gained: 1\nUpgrades Remaining: 15", Text(app, Resource.Id.textStats));
        }

        [Fact]
        public void Inventory_ListsOwnedPiecesWithBonuses_TapLowersAndDropsTheUnowned()
        {
            MainActivity app = Start();
            Tap(app, Resource.Id.buttonResetArmor, Resource.Id.buttonMaxArmor, Resource.Id.buttonInventory);

            Assert.Equal("Attributes", Text(app, Resource.Id.textAttRes));
            string[] rows = Rows(app, Resource.Id.listArmors);
            Assert.Equal(6, rows.Length);
            Assert.Equal("Ranger Hood|4|Armor: 12, Bonus: Stealth Up, Set Bonus: Night Speed Up", rows[0]);
            Assert.Equal("Ranger Boots|4|Armor: 9, Set Bonus: Night Speed Up", rows[2]);
            TapRow(app, Resource.Id.listArmors, 3);
            Assert.Equal("Frost Helm|1|Armor: 5, Bonus: Cold Resistance", Rows(app, Resource.Id.listArmors)[3]);
            TapRow(app, Resource.Id.listArmors, 5);
            Assert.DoesNotContain(Rows(app, Resource.Id.listArmors), row => row.StartsWith("Traveler Cap"));
            Assert.Equal(-1, GVars.ArmorList[5].Level);
        }

        [Fact]
        public void NewArmor_ShowsWhereToFindOrNextMaterials_TapRaisesAndDropsAtMax()
        {
            MainActivity app = Start();
            Tap(app, Resource.Id.buttonArmor);

            Assert.Equal("Resources", Text(app, Resource.Id.textAttRes));
            Assert.Equal("Ranger Hood|0|Chest atop the old watchtower", Rows(app, Resource.Id.listArmors)[0]);
            TapRow(app, Resource.Id.listArmors, 0);
            Assert.Equal("Ranger Hood|1|3 Amber", Rows(app, Resource.Id.listArmors)[0]);
            // This piece's top level is 0, so acquiring it reaches its maximum and drops it from
            // the list of pieces still to upgrade.
            TapRow(app, Resource.Id.listArmors, 5);
            Assert.Equal(5, Rows(app, Resource.Id.listArmors).Length);
            TapRow(app, Resource.Id.listArmors, 3);
            TapRow(app, Resource.Id.listArmors, 3);
            Assert.Equal("Frost Helm|2|6 Frost Lizard Tail|2 Ancient Dragon Scale Shard|1 Amber", Rows(app, Resource.Id.listArmors)[3]);
            View row = app.FindViewById<ListView>(Resource.Id.listArmors).GetChildAt(3);
            // The first material slot is expected at a larger text size than the others.
            Assert.Equal(18, row.FindViewById<TextView>(Resource.Id.txtM1).TextSize);
            Assert.Equal(14, row.FindViewById<TextView>(Resource.Id.txtM2).TextSize);
            // Three taps take Frost Helm from unowned to its top level, so it leaves the list.
            TapRow(app, Resource.Id.listArmors, 3);
            Assert.DoesNotContain(Rows(app, Resource.Id.listArmors), shown => shown.StartsWith("Frost Helm"));
        }

        [Fact]
        public void Materials_ListsEachNeededMaterialSummedOverRemainingUpgrades()
        {
            MainActivity app = Start();
            Tap(app, Resource.Id.buttonMaterials);

            Assert.Equal("Materials", Text(app, Resource.Id.textTitle));
            // The order follows the material list rather than names. Only five of the six
            // materials appear, as those are the ones still needed.
            Assert.Equal(new[] { "Amber|49", "Flint|11", "Luminous Stone|45", "Frost Lizard Tail|21", "Ancient Dragon Scale Shard|8" },
                Rows(app, Resource.Id.listMaterials));
        }
    }
}
