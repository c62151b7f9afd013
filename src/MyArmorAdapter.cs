/*
 * Supplies rows for a list view of armor in one of two modes. In mode 1 a row shows the armor's
 * level and a summary of its defense at that level plus any bonus and set bonus. In any other mode
 * it shows the next level and up to four materials that upgrade needs, or where to find the armor
 * if it is not held. Rows are reused, so each branch sets the visibility of the bonus and all four
 * material views itself.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android;


namespace TotKArmor
{
    public class MyArmorAdapter : BaseAdapter<Armor>
    {
        List<Armor> armorList;
        Activity context;
        int mode;
     
        /// <summary>
        /// Mode 1 selects the equipped-armor row layout and any other value the upgrade
        /// requirements layout; the list is kept by reference, so edits to it show after
        /// NotifyDataSetChanged.
        /// </summary>
        public MyArmorAdapter(Activity context, List<Armor> armorList, int mode) : base()
        {
            this.context = context;
            this.armorList = armorList;
            this.mode = mode;
        }
        /// <summary>
        /// The row id is just the position, so it changes whenever an earlier armor is removed from
        /// the list.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        public override Armor this[int position]
        {
            get { return armorList[position]; }
        }
        public override int Count
        {
            get { return armorList.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View view = convertView; 
            if (view == null) 
            {
                // Inflated with no parent, so the layout root's own layout parameters are ignored;
                // this runs only when there is no recycled row to reuse.
                view = context.LayoutInflater.Inflate(Resource.Layout.myarmorlayout, null);
            }
            TextView tName = view.FindViewById<TextView>(Resource.Id.txtItemName);
            TextView tLevel = view.FindViewById<TextView>(Resource.Id.txtLevel);
            TextView tBonus = view.FindViewById<TextView>(Resource.Id.txtBonus);
            TextView tM1 = view.FindViewById<TextView>(Resource.Id.txtM1);
            TextView tM2 = view.FindViewById<TextView>(Resource.Id.txtM2);
            TextView tM3 = view.FindViewById<TextView>(Resource.Id.txtM3);
            TextView tM4 = view.FindViewById<TextView>(Resource.Id.txtM4);
            Armor item = armorList[position];
            Resources res = context.Resources;
            // GetDimension returns pixels, which is why SetTextSize below uses ComplexUnitType.Px.
            float normalSize = res.GetDimension(Resource.Dimension.text_size_medium);
            float smallSize = res.GetDimension(Resource.Dimension.text_size_small);
            tName.Text = item.Name;
            // Level is shown as stored here; the requirements branch overwrites it with Level + 1.
            tLevel.Text = item.Level.ToString();
            //if for modes.
            if(mode == 1)
            {
                //This is Active Armor!
                tBonus.Visibility = ViewStates.Visible;
                // Material views are hidden because mode 1 rows show only the bonus summary.
                tM1.Visibility = ViewStates.Gone;
                tM2.Visibility = ViewStates.Gone;
                tM3.Visibility = ViewStates.Gone;
                tM4.Visibility = ViewStates.Gone;
                tLevel.Text = item.Level.ToString();
                // Defense is indexed by Level, so a level of 0 to 4 picks one of the five parsed
                // values, and a level of -1 skips the summary.
                if (item.Level >= 0)
                {
                    // For Level 2 with Defense {3,5,8,12,20}, Bonus 'Cold' and SetBonus 'Heat',
                    // the text becomes 'Armor: 8, Bonus: Cold, Set Bonus: Heat'.
                    string txt = "Armor: " + item.Defense[item.Level].ToString();
                    //If the char is not 0 then add the text.
                    if (item.Bonus != "0")
                    {
                        txt += ", Bonus: " + item.Bonus;
                    }
                    //If the char is not 0, and the level is at least 2, add the text.
                    if (item.Level >= 2)
                    {
                        if (item.SetBonus != "0")
                        {
                            txt += ", Set Bonus: " + item.SetBonus;
                        }
                    }
                    tBonus.Text = txt;
                }
            }
            else
            {
                //This is Required Items!
                tBonus.Visibility = ViewStates.Gone;
                // Shows the level the listed materials upgrade to: stored Level 0 reads material
                // row 0 and shows 1, while a not-held armor at -1 shows 0.
                tLevel.Text = (item.Level + 1).ToString();
                // ResourceSet only has rows 0 to 3, so Level here must stay below 4.
                if(item.Level >= 0)
                {
                    tBonus.Visibility = ViewStates.Gone;
                    // A name of '0' marks an unused material slot; its view is hidden so a reused
                    // row shows no stale material.
                    if (item.ResourceSet[item.Level, 0] != "0")
                    {
                        tM1.Visibility = ViewStates.Visible;
                        tM1.Text = item.CountSet[item.Level, 0]
                            .ToString() + " " + item.ResourceSet[item.Level, 0];
                        // Long names get a smaller size, all others the normal size.
                        if (item.ResourceSet[item.Level, 0].Length > 20)
                        {
                            // Setting a size in both branches keeps a recycled row from carrying
                            // over the small size of an earlier long name.
                            tM1.SetTextSize(ComplexUnitType.Px, smallSize);
                        }
                        else
                        {
                            tM1.SetTextSize(ComplexUnitType.Px, normalSize);
                        }
                    }
                    else
                    {
                        tM1.Visibility = ViewStates.Gone;
                    }

                    if (item.ResourceSet[item.Level, 0] != "0")
                    {
                        tM1.Visibility = ViewStates.Visible;
                        tM1.Text = item.CountSet[item.Level, 0]
                            .ToString() + " " + item.ResourceSet[item.Level, 0];
                        if (item.ResourceSet[item.Level, 0].Length > 20)
                        {
                            tM1.SetTextSize(ComplexUnitType.Px, smallSize);
                        }
                        else
                        {
                            tM1.SetTextSize(ComplexUnitType.Px, normalSize);
                        }
                    }
                    else
                    {
                        tM1.Visibility = ViewStates.Gone;
                    }

                    // Slots 2 to 4 follow the same rule with material columns 1 to 3; for example
                    // at Level 1 the third view shows CountSet[1,2] and ResourceSet[1,2] as 'count
                    // name'.
                    if (item.ResourceSet[item.Level, 1] != "0")
                    {
                        tM2.Visibility = ViewStates.Visible;
                        tM2.Text = item.CountSet[item.Level, 1]
                            .ToString() + " " + item.ResourceSet[item.Level, 1];
                        if (item.ResourceSet[item.Level, 1].Length > 20)
                        {
                            tM2.SetTextSize(ComplexUnitType.Px, smallSize);
                        }
                        else
                        {
                            tM2.SetTextSize(ComplexUnitType.Px, normalSize);
                        }
                    }
                    else
                    {
                        tM2.Visibility = ViewStates.Gone;
                    }

                    if (item.ResourceSet[item.Level, 2] != "0")
                    {
                        tM3.Visibility = ViewStates.Visible;
                        tM3.Text = item.CountSet[item.Level, 2]
                            .ToString() + " " + item.ResourceSet[item.Level, 2];
                        if (item.ResourceSet[item.Level, 2].Length > 20)
                        {
                            tM3.SetTextSize(ComplexUnitType.Px, smallSize);
                        }
                        else
                        {
                            tM3.SetTextSize(ComplexUnitType.Px, normalSize);
                        }
                    }
                    else
                    {
                        tM3.Visibility = ViewStates.Gone;
                    }

                    if (item.ResourceSet[item.Level, 3] != "0")
                    {
                        tM4.Visibility = ViewStates.Visible;
                        tM4.Text = item.CountSet[item.Level, 3]
                            .ToString() + " " + item.ResourceSet[item.Level, 3];
                        if (item.ResourceSet[item.Level, 3].Length > 20)
                        {
                            tM4.SetTextSize(ComplexUnitType.Px, smallSize);
                        }
                        else
                        {
                            tM4.SetTextSize(ComplexUnitType.Px, normalSize);
                        }
                    }
                    else
                    {
                        tM4.Visibility = ViewStates.Gone;
                    }
                }
                else
                {
                    // A not-held armor has no upgrade row to show, so the row becomes a hint with
                    // only the find description visible.
                    tBonus.Visibility = ViewStates.Visible;
                    tM1.Visibility = ViewStates.Gone;
                    tM2.Visibility = ViewStates.Gone;
                    tM3.Visibility = ViewStates.Gone;
                    tM4.Visibility = ViewStates.Gone;

                    // "0" is the stored marker for no find description.
                    if(item.FindDesc != "0")
                    {
                        tBonus.Text = item.FindDesc;
                    }
                    else
                    {
                        // Cleared explicitly so a reused view does not keep an earlier row's
                        // description.
                        tBonus.Text = "";
                    }
                }
            }
           
            return view;
        }
    
    }
}
