// The host's part of the Android stand-in, playing the device: starts the app's MainLauncher activity,
// prints its screen as text and takes taps from standard input, one a line: "tap ID" clicks the view
// with that id name, "tap ID N" taps row N of a list. It ends when the activity finishes or input ends.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Gms.Ads;
using Android.Views;
using Android.Widget;

namespace Launcher
{
    public static class Program
    {
        public static Activity Start()
        {
            // Android starts the activity whose manifest entry has the MAIN action and LAUNCHER
            // category, which MainLauncher = true produces. Here the first type with that flag is
            // taken.
            Type main = Assembly.Load("TotKArmor").GetTypes()
                .First(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var activity = (Activity)Activator.CreateInstance(main);
            // Only OnCreate runs here. On Android, onStart and onResume follow before the screen
            // shows.
            activity.PerformCreate(null);
            return activity;
        }

        static void Main()
        {
            Activity activity = Start();
            Print(activity);
            string line;
            while (!activity.IsFinishing && (line = Console.ReadLine()) != null)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                int id = words.Length > 1 && words[0] == "tap" ? activity.Resources.GetIdentifier(words[1], "id", null) : 0;
                View view = id == 0 ? null : activity.FindViewById<View>(id);
                int row = -1;
                if (view == null || words.Length > 2 && !(view is ListView && int.TryParse(words[2], out row) && row >= 0 && row < ((ListView)view).ChildCount))
                {
                    Console.WriteLine("no such view or row; use: tap ID, or tap LISTID ROW");
                    continue;
                }
                if (view is ListView list && row >= 0)
                {
                    list.PerformItemClick(list.GetChildAt(row), row, list.Adapter.GetItemId(row));
                }
                else
                {
                    view.PerformClick();
                }
                if (!activity.IsFinishing)
                {
                    Print(activity);
                }
            }
        }

        static void Print(Activity activity)
        {
            var flags = (SystemUiFlags)(int)activity.Window.DecorView.SystemUiVisibility;
            string navigation = (activity.Window.InsetsController?.HiddenTypes & WindowInsets.Type.NavigationBars()) > 0
                ? "hidden by the insets controller"
                : flags.HasFlag(SystemUiFlags.HideNavigation) ? "hidden by the decor view's flags " + flags : "shown";
            Console.WriteLine($"window: navigation bar {navigation}, orientation {activity.RequestedOrientation}");
            var decor = (ViewGroup)activity.Window.DecorView;
            for (int i = 0; i < decor.ChildCount; i++)
            {
                Print(activity, decor.GetChildAt(i), "", null);
            }
        }

        static void Print(Activity activity, View view, string indent, string name)
        {
            if (view.Visibility == ViewStates.Gone)
            {
                return;
            }
            name ??= view.Id != 0 ? activity.Resources.GetResourceEntryName(view.Id) : view.GetType().Name;
            Console.WriteLine(indent + view switch
            {
                TextView text => name + ": " + text.Text.Replace("\n", "\n" + indent + "  "),
                AdView ad => $"{name}: {ad.AdUnitId}, request {(ad.IsLoading ? "loaded" : "not loaded")}",
                _ => name
            });
            if (view is ViewGroup group)
            {
                for (int i = 0; i < group.ChildCount; i++)
                {
                    Print(activity, group.GetChildAt(i), indent + "  ", view is ListView ? $"{name}[{i}]" : null);
                }
            }
        }
    }
}
