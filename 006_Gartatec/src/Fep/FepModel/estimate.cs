/*
 * Picks a random tile for each tile position from the randomizers of its pattern, and may pick a
 * random texture index as well. RandomTileEnumerator holds the two random generators and the
 * selection logic. RandomTile2RepEnumerator records a replacement for each position whose drawn
 * tile differs from the unit's own tile.
 */
using Gartatec.Fep;
using Gartatec.GeometryLib;
using Gartatec.Production;
using Gartatec.Xmlable;
using System;
using System.Collections.Generic;

namespace Gartatec.Fep.FepModel
{
    /// <summary>
    /// 随机每块瓦片
    /// </summary>
    public abstract class RandomTileEnumerator : ITileEnumerator
    {
        /// <summary>
        /// Both generators use seed 0, so a given order of calls gives the same tiles and textures
        /// on every run. Textures have their own generator, so texture draws do not shift the
        /// sequence of tile draws.
        /// </summary>
        private System.Random _rdm = new System.Random(0);
        private System.Random _rndTexture = new System.Random(0);

        public RandomTileEnumerator()
        {
        }

        /// <summary>
        /// Draws vl in [0,1) and adds up the Percent of each randomizer until the sum exceeds vl.
        /// For example, with percents 0.2 and 0.3 and vl 0.35, the first sum of 0.2 fails and 0.5
        /// picks the second tile. If the sum never exceeds vl, or there are no randomizers, the
        /// unit's own tile is used.
        /// </summary>
        protected void GetRandomTileOnPos(TilePosition tilePos, ITileUnit tu, out ITileProduct tile, out int indTexture)
        {
            tile = null;

            ITilePattern tpn = tu.Parent;
            IList<TileRandomizer> lstRnd = tpn.GetRandomizers(tu.Tile);
            double vl = _rdm.NextDouble();
            double p = 0.0;

            foreach(TileRandomizer rnd in tpn.GetRandomizers(tu.Tile))
            {
                p += (double)rnd.Percent;
                if(p > vl)
                {
                    tile = rnd.Tile;
                    break;
                }
            }

            if(tile == null)
                tile = tu.Tile;

            indTexture = 0;

            // The texture index stays 0 unless the tile has more than one texture path. Otherwise
            // it is drawn from 0 to Count minus one.
            if(tile.TexturePaths.Count > 1)
                indTexture = this._rndTexture.Next(tile.TexturePaths.Count);
        }

        abstract public bool EnumrateTile(TilePosition tilePos, ITileUnit tu, Poly2dInfo rgnTile);

        abstract public bool Skip(int tileUnitIndex);
    }

    public class RandomTile2RepEnumerator : RandomTileEnumerator
    {
        List<KeyValuePair<TilePosition, TileSymRotationInd>> _lstRep = new List<KeyValuePair<TilePosition, TileSymRotationInd>>();

        public RandomTile2RepEnumerator()
        {
        }

        public IList<KeyValuePair<TilePosition, TileSymRotationInd>> Replacements
        {
            get { return this._lstRep; }
        }

        /// <summary>
        /// The texture index is not used here. A replacement is stored with rotation index 0 only
        /// when the drawn tile is a different object from tu.Tile.
        /// </summary>
        public override bool EnumrateTile(TilePosition tilePos, ITileUnit tu, Poly2dInfo rgnTile)
        {
            ITileProduct tile;
            int indTexture;
            this.GetRandomTileOnPos(tilePos, tu, out tile, out indTexture);

            if(tile != tu.Tile)
                this._lstRep.Add(new KeyValuePair<TilePosition, TileSymRotationInd>(tilePos,
                             new TileSymRotationInd(tile, 0)));

            return false;
        }

        /// <summary>
        /// No tile unit is ever skipped.
        /// </summary>
        public override bool Skip(int tileUnitIndex)
        {
            return false;
        }
    }
}
