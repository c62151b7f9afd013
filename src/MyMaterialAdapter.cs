/*
 * Supplies rows for a list view of materials, showing each material's name and its Needed count
 * from the list it was given. A row is inflated from its layout only when the list view offers no
 * view to reuse, and both text fields are rewritten on every call.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android;


namespace TotKArmor
{
    public class MyMaterialAdapter : BaseAdapter<Material>
    {
        List<Material> materialList;
        Activity context;

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes show once the view
        /// is told to refresh.
        /// </summary>
        public MyMaterialAdapter(Activity context, List<Material> materialList) : base()
        {
            this.context = context;
            this.materialList = materialList;
        }
        /// <summary>
        /// The row id is just the position, so it is not tied to a material.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override Material this[int position]
        {
            get { return materialList[position]; }
        }
        public override int Count
        {
            get { return materialList.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.mymateriallayout, null);
            }
            TextView tName = view.FindViewById<TextView>(Resource.Id.txtMName);
            TextView tNeeded = view.FindViewById<TextView>(Resource.Id.txtMCount);
            Material item = materialList[position];

            tName.Text = item.Name;
            tNeeded.Text = item.Needed.ToString();
            return view;
        }

    }
}
