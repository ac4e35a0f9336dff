/*
 * Fills caller-supplied DataTables with home-page showcase data. Each method creates a loader,
 * awaits its Portuguese load call, then walks the loaded _produtos and writes each field as a
 * string into cells chosen by column index, returning the same table it was given. The table must
 * already define enough columns (ten, two and twelve respectively), or the indexing throws.
 */
using lorsaRa.Controls;
using lorsaRa.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;

// ReSharper disable once CheckNamespace
namespace lorsaRa.Views.Home
{
    /// <summary>
    /// Declares no members, so applying it only marks the target.
    /// </summary>
    internal class ActivityAttribute : Attribute
    {
    }

    public class Banners
    {
        /// <summary>
        /// Adds one row per loaded item and writes its four banner values and six product values to
        /// columns 0 to 9.
        /// </summary>
        public async Task<DataTable> BannerseProtuguesVitrine(DataTable dt)
        {
            HomeVitrine vitrine = new HomeVitrine();
            await vitrine.GetVitrinePortugues();
            // Copying into a new list makes the loop iterate a snapshot rather than the loader's
            // own collection.
            var list = new List<HomeVitrinePortugues>(vitrine._produtos);
            foreach (var item in list)
            {
                
                dt.Rows.Add();
                // A null field makes ToString throw NullReferenceException, which surfaces through
                // the returned task.
                dt.Rows[0][0] = item.Banner1.ToString();
                dt.Rows[0][1] = item.Banner2.ToString();
                dt.Rows[0][2] = item.Banner3.ToString();
                dt.Rows[0][3] = item.Banner4.ToString();
                dt.Rows[0][4] = item.Produto1.ToString();
                dt.Rows[0][5] = item.Produto2.ToString();
                dt.Rows[0][6] = item.Produto3.ToString();
                dt.Rows[0][7] = item.Produto4.ToString();
                dt.Rows[0][8] = item.Produto5.ToString();
                dt.Rows[0][9] = item.Produto6.ToString();

            }

            return dt;
        }
        public async Task<DataTable> BannerseProtuguesDPVitrine(DataTable dt)
        {
            // x is the index of the row just added, so it matches only when dt starts empty: with
            // an empty table, the second item lands in row 1.
            int x = 0;
            VitrineDp vitrine = new VitrineDp();
            await vitrine.GetVitrineDpPortugues();
            var list = new List<VitrineDP>(vitrine._produtos);
            foreach (var item in list)
            {

                dt.Rows.Add();
                dt.Rows[x][0] = item.Dp.ToString();
                dt.Rows[x][1] = item.Cod.ToString();
                x++;

            }

            return dt;
        }
        public async Task<DataTable> BannerseProtuguesMarcas(DataTable dt)
        {
            VitrineMarcas vitrine = new VitrineMarcas();
            await vitrine.GetVitrineMarcasPortugues();
            var list = new List<Marcas>(vitrine._produtos);
            foreach (var item in list)
            {

                dt.Rows.Add();
                // Columns alternate code then brand name over six pairs, so pair n fills columns
                // 2n-2 and 2n-1 (pair 3 uses 4 and 5).
                dt.Rows[0][0] = item.Codigo1.ToString();
                dt.Rows[0][1] = item.NomeMarca1.ToString();
                dt.Rows[0][2] = item.Codigo2.ToString();
                dt.Rows[0][3] = item.NomeMarca2.ToString();
                dt.Rows[0][4] = item.Codigo3.ToString();
                dt.Rows[0][5] = item.NomeMarca3.ToString();
                dt.Rows[0][6] = item.Codigo4.ToString();
                dt.Rows[0][7] = item.NomeMarca4.ToString();
                dt.Rows[0][8] = item.Codigo5.ToString();
                dt.Rows[0][9] = item.NomeMarca5.ToString();
                dt.Rows[0][10] = item.Codigo6.ToString();
                dt.Rows[0][11] = item.NomeMarca6.ToString();

            }

            return dt;
        }
    }
}
