using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The favourite products of an account, kept in one file per account (Connect) for every
    /// catalog; FavoriteProducts holds those of the catalog last loaded.
    /// </summary>
    public class FavoriteProductManager
    {
        private string _dbPath;
        private string _catalogId;
        private List<FavoriteProductInfo> _allFavorites = new List<FavoriteProductInfo>();

        public event EventHandler<EventArgs> Loaded;
        public event EventHandler<FavoriteProductEventArgs> Added;
        public event EventHandler<FavoriteIndexEventArgs> Deleted;

        public List<FavoriteProductInfo> FavoriteProducts { get; private set; } = new List<FavoriteProductInfo>();

        /// <summary>
        /// Reads the account's favourites from dbPath; a missing file means none yet.
        /// </summary>
        public void Connect(string dbPath)
        {
            _dbPath = dbPath;
            _allFavorites = File.Exists(dbPath)
                ? JsonConvert.DeserializeObject<List<FavoriteProductInfo>>(File.ReadAllText(dbPath)) ?? new List<FavoriteProductInfo>()
                : new List<FavoriteProductInfo>();
            Load(_catalogId);
        }

        public void Load(string catalogId)
        {
            _catalogId = catalogId;
            FavoriteProducts = _allFavorites.Where(p => p.CatalogId == catalogId).ToList();
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        public void Add(FavoriteProductInfo info)
        {
            _allFavorites.Add(info);
            if (info.CatalogId == _catalogId)
            {
                FavoriteProducts.Add(info);
                Added?.Invoke(this, new FavoriteProductEventArgs(info));
            }
            Save();
        }

        public void Remove(string productId, string catalogId)
        {
            Remove(_allFavorites.FirstOrDefault(p => p.ProductId == productId && p.CatalogId == catalogId));
        }

        public void Remove(FavoriteProductInfo info)
        {
            if (info == null || !_allFavorites.Remove(info))
            {
                return;
            }
            int index = FavoriteProducts.IndexOf(info);
            if (index >= 0)
            {
                FavoriteProducts.RemoveAt(index);
                Deleted?.Invoke(this, new FavoriteIndexEventArgs(index));
            }
            Save();
        }

        private void Save()
        {
            if (string.IsNullOrEmpty(_dbPath))
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_dbPath));
            File.WriteAllText(_dbPath, JsonConvert.SerializeObject(_allFavorites));
        }
    }
}
