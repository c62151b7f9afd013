using System.Collections.Generic;
using System.Linq;

namespace TotKArmor
{
    public class GVars
    {
        public static List<Armor> ArmorList = new List<Armor>();
        public static List<Armor> FilteredArmorList = new List<Armor>();
        public static List<Material> MaterialList = new List<Material>();
        public static List<Material> FilteredMaterialList = new List<Material>();
        public static string Clicks = "";

        /// <summary>
        /// Clears FilteredArmorList first, so any mode other than 1 or 2 leaves it empty.
        /// </summary>
        public static void FilterList(int mode)
        {
            //Filter the master armor list for what we want to see.
            //Mode 1: Shows armor and all bonuses for each armor currently equipped.
            //Mode 2: Shows armor that can be upgraded.

            FilteredArmorList.Clear();

            //Mode 1 - all upgraded armor.
            if (mode == 1)
            {
                for (int i = 0; i < ArmorList.Count; i++)
                {
                    // Level -1 means the piece is not owned, so only owned pieces pass.
                    if (ArmorList[i].Level > -1)
                    {
                        FilteredArmorList.Add(ArmorList[i]);
                    }
                }
            }
            //Mode 2 - all armor below its max level.
            if (mode == 2)
            {
                for (int i = 0; i < ArmorList.Count; i++)
                {
                    // Unowned pieces (-1) are kept too, since -1 is below any MaxLevel of zero or
                    // more.
                    if(ArmorList[i].Level < ArmorList[i].MaxLevel)
                    {
                        FilteredArmorList.Add(ArmorList[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Recomputes Needed from scratch each call, so the order of the reset loop before the
        /// summing loop matters.
        /// </summary>
        public static void CountNeededMaterial()
        {
            //All materials have been reset to zero for count needed.
            for(int i = 0; i < MaterialList.Count; i++)
            {
                MaterialList[i].Needed = 0;
            }

            for(int i = 0; i < ArmorList.Count; i++)
            {
                for(int j = 0; j < 4; j++)
                {
                    for(int k = 0; k < 4; k++)
                    { 
                        // Row j is the upgrade from level j; rows below the current level are
                        // already done. At Level 1 only rows 1 to 3 count; at -1 all four do. "0"
                        // marks an empty slot.
                        if(ArmorList[i].Level - 1 < j && ArmorList[i].ResourceSet[j,k] != "0")
                        {
                            // Throws on the next line if a resource name has no matching entry in
                            // MaterialList.
                            Material M = MaterialList.FirstOrDefault(item => item.Name == ArmorList[i].ResourceSet[j, k]);
                            M.Needed += ArmorList[i].CountSet[j, k];
                        }
                    }
                }
            }

            //Now make the filtered list.
            FilteredMaterialList.Clear();
            
            for (int i = 0; i < MaterialList.Count; i++)
            {
                if (MaterialList[i].Needed > 0)
                {
                    FilteredMaterialList.Add(MaterialList[i]);
                }
            }
        }
    }
}
