/*
 * Unit tests for GVars' filtering and material totals. They build Armor pieces from hand-made
 * "|"-separated lines and put them straight into GVars' static lists in place of loaded data. Each
 * test clears the lists it uses first, because the lists are shared across tests.
 */
using System.Linq;
using TotKArmor;
using Xunit;

// Every test works on GVars' static lists, so none may run alongside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TotKArmor.Tests
{
    public class GVarsTests
    {
        /// <summary>
        /// One upgrade row of eight fields with every slot zero, so it needs no material.
        /// </summary>
        const string NoRow = "0|0|0|0|0|0|0|0";

        static Armor Piece(int level, int maxLevel, string rows)
        {
            // The upgrade rows are appended after the fixed fields. Level is set after
            // construction, so tests can place a piece at -1 (unowned), 0 or its top level.
            return new Armor("1|Piece|Set|" + maxLevel + "|0|0|1|2|3|4|5|Somewhere|" + rows) { Level = level };
        }

        [Fact]
        public void FilterList_Mode1KeepsOwned_Mode2KeepsBelowMax_OtherModesNothing()
        {
            Armor unowned = Piece(-1, 4, string.Join("|", Enumerable.Repeat(NoRow, 4)));
            Armor owned = Piece(0, 4, string.Join("|", Enumerable.Repeat(NoRow, 4)));
            Armor maxed = Piece(4, 4, string.Join("|", Enumerable.Repeat(NoRow, 4)));
            GVars.ArmorList.Clear();
            GVars.ArmorList.AddRange(new[] { unowned, owned, maxed });

            // Mode 1 keeps owned pieces, so unowned (-1) is dropped. Mode 2 keeps pieces below
            // their top level, so maxed (4 of 4) is dropped. Mode 0 matches neither.
            GVars.FilterList(1);
            Assert.Equal(new[] { owned, maxed }, GVars.FilteredArmorList);
            GVars.FilterList(2);
            Assert.Equal(new[] { unowned, owned }, GVars.FilteredArmorList);
            GVars.FilterList(0);
            Assert.Empty(GVars.FilteredArmorList);
        }

        [Fact]
        public void CountNeededMaterial_SumsRowsFromTheCurrentLevel_SkippingEmptySlots()
        {
            string rows = "1|Flint|0|0|0|0|0|0|2|Flint|3|Amber|0|0|0|0|4|Amber|0|0|0|0|0|0|8|Flint|0|0|0|0|0|0";
            GVars.ArmorList.Clear();
            GVars.ArmorList.AddRange(new[] { Piece(1, 4, rows), Piece(-1, 4, rows) });
            GVars.MaterialList.Clear();
            GVars.MaterialList.AddRange(new[] { new Material("1|Flint|0"), new Material("2|Amber|0"), new Material("3|Opal|0") });

            // The second call must give the same totals, so counts are reset rather than added to.
            // The piece at level 1 needs rows 1 to 3: Flint 2+8=10 and Amber 3+4=7. The unowned
            // piece needs all four rows: Flint 1+2+8=11 and Amber 3+4=7. That totals Flint 21 and
            // Amber 14. Opal is never needed and is left out.
            GVars.CountNeededMaterial();
            GVars.CountNeededMaterial();

            Assert.Equal(new[] { "Flint 21", "Amber 14" }, GVars.FilteredMaterialList.Select(m => m.Name + " " + m.Needed));
        }
    }
}
