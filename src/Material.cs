/*
 * Holds one material with a Total fixed at construction and a Needed count that the needs
 * calculation resets and then sums; the string constructor parses 'id|name|total' and starts
 * Needed at zero.
 */
using System;

namespace TotKArmor
{
    public class Material
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Total { get; }
        public int Needed { get; set; }

        public Material(int id, string name, int total, int needed)
        {
            Id = id;
            Name = name;
            Total = total;
            Needed = needed;
        }

        public Material(string loadString)
        {
            string[] items = loadString.Split("|");

            Id = int.Parse(items[0]);
            Name = items[1];
            Total = int.Parse(items[2]);
            Needed = 0;
        }
    }
}
