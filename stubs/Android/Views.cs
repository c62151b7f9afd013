// Stand-in for Android's view system (Mono.Android's Android.Views, Android.Widget and Android.Util)
// as far as the app calls it: views built from the layout files, the window, and list views that draw
// their rows through an adapter. Nothing is drawn; the host prints the view tree as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.Content.Res;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0
    }
}

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Gone = 8
    }

    [Flags]
    public enum SystemUiFlags
    {
        HideNavigation = 2,
        Immersive = 2048,
        ImmersiveSticky = 4096
    }

    public enum StatusBarVisibility
    {
    }

    public class View
    {
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public StatusBarVisibility SystemUiVisibility { get; set; }
        public event EventHandler Click;

        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Find(id);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public int ChildCount => children.Count;

        public View GetChildAt(int index)
        {
            // A negative index throws from the list's indexer, while Android's GetChildAt returns
            // null for any index outside its children.
            return index < children.Count ? children[index] : null;
        }

        public void AddView(View child)
        {
            // No parent is tracked or checked, so one view can sit in two groups. Android throws
            // when the child already has a parent.
            children.Add(child);
        }

        public void RemoveAllViews()
        {
            children.Clear();
        }

        internal override View Find(int id)
        {
            View found = base.Find(id);
            for (int i = 0; found == null && i < children.Count; i++)
            {
                found = children[i].Find(id);
            }
            return found;
        }
    }

    public static class WindowInsets
    {
        public static class Type
        {
            public static int NavigationBars()
            {
                return 2;
            }
        }
    }

    public class WindowInsetsController
    {
        /// <summary>The host's view of which bars the app hid.</summary>
        public int HiddenTypes { get; private set; }

        public void Hide(int types)
        {
            HiddenTypes |= types;
        }
    }

    public class Window
    {
        readonly WindowInsetsController insetsController = new WindowInsetsController();

        public View DecorView { get; } = new LinearLayout();

        /// <summary>Only API 30 and above have the insets controller.</summary>
        public WindowInsetsController InsetsController => (int)Build.VERSION.SdkInt >= 30 ? insetsController : null;
    }

    /// <summary>Builds views from Resources/layout/NAME.xml: the view's class, id, text and visibility.</summary>
    public class LayoutInflater
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Resources resources;

        internal LayoutInflater(Resources resources)
        {
            this.resources = resources;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            string file = Path.Combine(resources.Folder, "Resources", "layout", resources.GetResourceEntryName(resource) + ".xml");
            View view = Build(XDocument.Load(file).Root);
            root?.AddView(view);
            // With a root given, this stub returns the inflated view. Android's Inflate returns
            // the root itself after attaching the view.
            return view;
        }

        View Build(XElement element)
        {
            // Only bare names of classes in Android.Widget resolve, and any other name throws.
            // Android's inflater also accepts fully qualified view class names.
            View view = (View)Activator.CreateInstance(typeof(TextView).Assembly.GetType("Android.Widget." + element.Name.LocalName, true));
            string id = (string)element.Attribute(android + "id");
            if (id != null)
            {
                view.Id = resources.GetIdentifier(id.Substring(id.IndexOf('/') + 1), "id", null);
            }
            if (view is TextView text)
            {
                text.Text = (string)element.Attribute(android + "text") ?? "";
            }
            string visibility = (string)element.Attribute(android + "visibility");
            if (visibility != null)
            {
                view.Visibility = Enum.Parse<ViewStates>(visibility, true);
            }
            foreach (XElement child in element.Elements())
            {
                ((ViewGroup)view).AddView(Build(child));
            }
            return view;
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        public string Text { get; set; } = "";
        public float TextSize { get; private set; }

        /// <summary>Every unit is a pixel at the stand-in's density of 1.</summary>
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSize = size;
        }
    }

    public class Button : TextView
    {
    }

    public class LinearLayout : ViewGroup
    {
    }

    public abstract class BaseAdapter
    {
        internal event Action DataSetChanged;

        public abstract int Count { get; }
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            DataSetChanged?.Invoke();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
    }

    public abstract class AdapterView : ViewGroup
    {
        public interface IOnItemClickListener
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        public IOnItemClickListener OnItemClickListener { get; set; }

        public bool PerformItemClick(View view, int position, long id)
        {
            OnItemClickListener?.OnItemClick(this, view, position, id);
            return OnItemClickListener != null;
        }
    }

    /// <summary>
    /// Holds one row view per adapter position. A new adapter builds fresh rows; a change of its data
    /// builds them again, each from the row view that stood at that position before, as Android
    /// recycles them.
    /// </summary>
    public class ListView : AdapterView
    {
        BaseAdapter adapter;

        public BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                if (adapter != null)
                {
                    adapter.DataSetChanged -= Refill;
                }
                adapter = value;
                // A null adapter throws here, while Android's ListView accepts null and shows no
                // rows.
                adapter.DataSetChanged += Refill;
                RemoveAllViews();
                Refill();
            }
        }

        void Refill()
        {
            var old = new List<View>();
            for (int i = 0; i < ChildCount; i++)
            {
                old.Add(GetChildAt(i));
            }
            RemoveAllViews();
            for (int i = 0; i < adapter.Count; i++)
            {
                AddView(adapter.GetView(i, i < old.Count ? old[i] : null, this));
            }
        }
    }
}
