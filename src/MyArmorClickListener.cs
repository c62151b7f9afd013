/*
 * Handles taps on armor rows: in mode 1 a tap lowers the tapped armor's level, otherwise it raises
 * it, and the armor leaves the shown list once it moves out of that mode's range. The list must be
 * the same one the adapter shows so that removal and refresh line up.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.Runtime;

namespace TotKArmor
{
    public class MyArmorClickListener : Java.Lang.Object, Android.Widget.AdapterView.IOnItemClickListener
    {
        List<Armor> armors;
        MyArmorAdapter adapter;
        int mode;

        public MyArmorClickListener(List<Armor> armors, MyArmorAdapter adapter, int mode)
        {
            this.armors = armors;
            this.adapter = adapter;
            this.mode = mode;
        }

        public void OnItemClick(AdapterView parent, View view, int position, long id)
        {
            Armor A = armors[position];
            // Appends the tapped id to a shared string with no separator.
            GVars.Clicks += A.Id.ToString();
            //If mode 1, then decrease level, and remove it if we need.
            if(mode == 1)
            {
                A.Level -= 1;
                if(A.Level < 0)
                {
                    // At -1 the armor is no longer held, so it no longer belongs in the equipped
                    // list.
                    armors.RemoveAt(position);
                }
            }
            //If mode 2, then increase level, and remove it if we need.
            else
            {
                A.Level += 1;
                if(A.Level >= A.MaxLevel)
                {
                    // At MaxLevel nothing more can be upgraded; for example MaxLevel 4 removes the
                    // armor on the tap that moves it from 3 to 4.
                    armors.RemoveAt(position);
                }
            }

            adapter.NotifyDataSetChanged();
        }
    }
}
