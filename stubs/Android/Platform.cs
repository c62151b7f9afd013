// Stand-in for the non-view parts of Android's platform (Mono.Android) and AndroidX's AppCompatActivity
// that the app calls: the activity, its context, assets and resources, the device's build, and Java's
// base object. Runs on plain .NET; the host (stubs/Launcher) starts the activity.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public class GeneratedEnumAttribute : Attribute
    {
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Only libraries' ids need updating from the application's; an application's are final.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public enum BuildVersionCodes
    {
        Q = 29
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The stand-in device's API level: 34, or ANDROID_API_LEVEL.</summary>
            public static BuildVersionCodes SdkInt =>
                (BuildVersionCodes)int.Parse(Environment.GetEnvironmentVariable("ANDROID_API_LEVEL") ?? "34");
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }

    public enum Permission
    {
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        readonly string folder;

        internal AssetManager(string folder)
        {
            this.folder = folder;
        }

        public Stream Open(string fileName)
        {
            return File.OpenRead(Path.Combine(folder, "Assets", fileName));
        }
    }

    /// <summary>
    /// Maps ids to names through the app's Resource class, which the assembly's ResourceDesigner
    /// attribute names, and reads Resources/ beside the app's assembly.
    /// </summary>
    public class Resources
    {
        readonly Type designer;
        internal readonly string Folder;

        internal Resources(Assembly app)
        {
            designer = app.GetType(app.GetCustomAttribute<ResourceDesignerAttribute>().FullName, true);
            Folder = Path.GetDirectoryName(app.Location);
        }

        /// <summary>Returns 0 when no resource has that name, as Android does.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            string type = defType == "dimen" ? "Dimension" : char.ToUpper(defType[0]) + defType.Substring(1);
            FieldInfo field = designer.GetNestedType(type)?.GetField(name);
            return field == null ? 0 : (int)field.GetRawConstantValue();
        }

        public string GetResourceEntryName(int resid)
        {
            return designer.GetNestedTypes().SelectMany(type => type.GetFields())
                .First(field => field.IsLiteral && (int)field.GetRawConstantValue() == resid).Name;
        }

        /// <summary>Reads values/dimens.xml; sp and dp are pixels at the stand-in's density of 1.</summary>
        public float GetDimension(int id)
        {
            string name = GetResourceEntryName(id);
            string value = XDocument.Load(Path.Combine(Folder, "Resources", "values", "dimens.xml")).Root
                .Elements("dimen").First(dimen => (string)dimen.Attribute("name") == name).Value;
            return float.Parse(value.TrimEnd('s', 'd', 'p', 'x'), CultureInfo.InvariantCulture);
        }
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        protected Context()
        {
            Resources = new Resources(GetType().Assembly);
            Assets = new AssetManager(Resources.Folder);
        }

        public AssetManager Assets { get; }
        public Resources Resources { get; }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        public Activity()
        {
            LayoutInflater = new LayoutInflater(Resources);
        }

        public LayoutInflater LayoutInflater { get; }
        public Window Window { get; } = new Window();
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>The host's call that starts the activity.</summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        public void SetContentView(int layoutResID)
        {
            LayoutInflater.Inflate(layoutResID, (ViewGroup)Window.DecorView);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return Window.DecorView.FindViewById<T>(id);
        }

        public void Finish()
        {
            IsFinishing = true;
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
    }
}

namespace Java.Lang
{
    public class Object
    {
    }
}
