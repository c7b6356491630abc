using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Gartatec.Fep.App
{
    /// <summary>
    /// The favourite products of the account's store (Connect), listed for one catalog at a time
    /// (Load). Every add and remove is written to the store at once.
    /// </summary>
    public class FavoriteProductManager
    {
        private readonly List<FavoriteProductInfo> _all = new List<FavoriteProductInfo>();
        private string _path;
        private string _catalogId;

        public event EventHandler<EventArgs> Loaded;

        public event EventHandler<FavoriteProductEventArgs> Added;

        public event EventHandler<FavoriteIndexEventArgs> Deleted;

        /// <summary>
        /// The favourites of the loaded catalog, in the order they were added.
        /// </summary>
        public List<FavoriteProductInfo> FavoriteProducts { get; } = new List<FavoriteProductInfo>();

        /// <summary>
        /// Opens the store at path (one "catalog id, tab, product id" line each); a missing file is
        /// an empty store.
        /// </summary>
        public void Connect(string path)
        {
            _path = path;
            _all.Clear();
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    var parts = line.Split('\t');
                    if (parts.Length == 2)
                    {
                        _all.Add(new FavoriteProductInfo { CatalogId = parts[0], ProductId = parts[1] });
                    }
                }
            }
            Load(_catalogId);
        }

        public void Load(string catalogId)
        {
            _catalogId = catalogId;
            FavoriteProducts.Clear();
            FavoriteProducts.AddRange(_all.Where(f => f.CatalogId == catalogId));
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        public void Add(FavoriteProductInfo info)
        {
            _all.Add(info);
            if (info.CatalogId == _catalogId)
            {
                FavoriteProducts.Add(info);
            }
            Save();
            Added?.Invoke(this, new FavoriteProductEventArgs { FavoriteProductInfo = info });
        }

        public void Remove(string productId, string catalogId)
        {
            var info = _all.FirstOrDefault(f => f.ProductId == productId && f.CatalogId == catalogId);
            if (info != null)
            {
                Remove(info);
            }
        }

        public void Remove(FavoriteProductInfo info)
        {
            if (info == null || !_all.Remove(info))
            {
                return;
            }
            var index = FavoriteProducts.IndexOf(info);
            if (index >= 0)
            {
                FavoriteProducts.RemoveAt(index);
            }
            Save();
            if (index >= 0)
            {
                Deleted?.Invoke(this, new FavoriteIndexEventArgs { Index = index });
            }
        }

        private void Save()
        {
            if (string.IsNullOrEmpty(_path))
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_path));
            File.WriteAllLines(_path, _all.Select(f => f.CatalogId + "\t" + f.ProductId));
        }
    }
}
