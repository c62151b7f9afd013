/*
 * Holds one armor piece, parsed from a pipe-delimited record into defense values per level and,
 * for each of four upgrade levels, four material count and name pairs. Level starts at -1 in both
 * constructors, and the filters and adapters treat -1 as not held.
 */
using System;

namespace TotKArmor
{
    public class Armor
    {
        public int Id { get; set; }
        public string Name { get; set; } //non-null
        public string Set { get; set; }
        public int Level { get; set; }
        public int MaxLevel { get; set; }
        public string Bonus { get; set; }
        public string SetBonus { get; set; }
        public int[] Defense { get; set; }
        public string FindDesc { get; set; }
        public int[,] CountSet { get; set; }
        public string[,] ResourceSet { get; set; }

        public Armor()
        {
            Id = 0;
            Name = "None";
            Set = "None";
            Level = -1;
            MaxLevel = -1;
            Bonus = "None";
            SetBonus = "None";
            Defense = new int[5];
            FindDesc = "None";
            CountSet = new int[4, 4];
            ResourceSet = new string[4, 4];
        }

        /// <summary>
        /// Expects at least 44 fields split on '|': id, name, set, max level, bonus, set bonus,
        /// five defense values, find description, then 16 count/name pairs; fewer fields or a
        /// non-numeric number makes this throw.
        /// </summary>
        public Armor(string loadString)
        {
            string[] items = loadString.Split("|");

            Id = int.Parse(items[0]);
            Name = items[1]; //non-null
            Set = items[2];
            Level = -1; //Level with zero being the first level with defense!
            MaxLevel = int.Parse(items[3]);
            Bonus = items[4];
            SetBonus = items[5];
            Defense = new int[5];
            Defense[0] = int.Parse(items[6]);
            Defense[1] = int.Parse(items[7]);
            Defense[2] = int.Parse(items[8]);
            Defense[3] = int.Parse(items[9]);
            Defense[4] = int.Parse(items[10]);
            FindDesc = items[11];
            CountSet = new int[4, 4];
            ResourceSet = new string[4, 4];

            //Now all the counts and string inputs.
            //4 levels, 4 materials! 
            for (int i = 0; i < 4; i++) //levels
            {
                for (int j = 0; j < 4; j++) //materials
                {
                    // The pair for level i, material j starts at 12 + 8i + 2j, count first and
                    // then name; for example level 1, material 2 reads its count at 24 and its
                    // name at 25.
                    CountSet[i, j] = int.Parse(items[i * 8 + j * 2 + 12]);
                    ResourceSet[i, j] = items[i * 8 + j * 2 + 13];
                }
            }

        }

    }
}
