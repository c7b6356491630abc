/*
 * Backs the catalog manager with the M2Client profile manager. The selected catalog id picks a
 * database, which is loaded from the profile manager on first request and then cached by id.
 * Assigning SelectedCatalog looks up that database and sets CurrentProductDatabase. Load empties
 * the cache and looks up the current catalog again.
 */
using Gartatec.M2CloudClient;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gartatec.Production
{
  /// <summary>
  /// Manages the reading and writing of User's Product DB.
  /// </summary>
  public class ProfileProductDatabaseManager: ProductDatabaseManager
  {
    #region Fields
    /// <summary>
    /// Current product db id
    /// </summary>
    private string _selectedCatalog;
    /// <summary>
    /// All product database. dictionary key is id.
    /// </summary>
    private Dictionary<string, IProductDatabase> _allProducts = new Dictionary<string, IProductDatabase>();

    #endregion Fields

    #region Constructors

    public ProfileProductDatabaseManager()
    {
    }

    #endregion Constructors

    /// <summary>
    /// Can recurse through CheckSelectedCatalog. Setting an unknown "x" stores "x", and the lookup
    /// then sets the first profile id. That inner set loads the first database and assigns it. The
    /// outer call then gets the same cached instance, so the event fires only once.
    /// </summary>
    public override string SelectedCatalog
    {
      get { return _selectedCatalog; }
      set
      {
        if (_selectedCatalog != value)
        {
          _selectedCatalog = value;
          CurrentProductDatabase = GetCurrentProductDatabase();
        }
      }
    }

    /// <summary>
    /// Gives null when no catalog can be chosen, or when loading throws or returns null. A failed
    /// load is not cached, so the next call tries again. The exception message only goes to the
    /// console.
    /// </summary>
    private IProductDatabase GetCurrentProductDatabase()
    {
      CheckSelectedCatalog();
      if (string.IsNullOrEmpty(SelectedCatalog))
      {
        return null;
      }

      if (_allProducts.TryGetValue(SelectedCatalog, out IProductDatabase productDatabase))
      {
        return productDatabase;
      }

      try
      {
        productDatabase = M2Client.Instance.ProfileMgr.LoadProductDB(SelectedCatalog);
      }
      catch(Exception ex)
      {
        Console.WriteLine(ex.Message);
      }

      if (productDatabase == null)
      {
        return null;
      }

      _allProducts[SelectedCatalog] = productDatabase;
      return productDatabase;
    }

    /// <summary>
    /// Falls back to the first database in the profile list when the selected id is missing from
    /// it. With an empty list, the unknown id is kept.
    /// </summary>
    private void CheckSelectedCatalog()
    {
      if (!ContainsCatalog(SelectedCatalog))
      {
        if (M2Client.Instance.ProfileMgr.ProductDBs.Any())
        {
          SelectedCatalog = M2Client.Instance.ProfileMgr.ProductDBs.First().CloudSyncMeta.Id;
        }
      }
    }

    /// <summary>
    /// Counts deleted databases too, unlike GetAll.
    /// </summary>
    private bool ContainsCatalog(string id)
    {
      foreach(var c in M2Client.Instance.ProfileMgr.ProductDBs)
      {
        if (c.CloudSyncMeta.Id == id)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Lists only databases not marked deleted, sorted by name.
    /// </summary>
    public override List<ProductDatabaseInfo> GetAll()
    {
      return M2Client.Instance.ProfileMgr.ProductDBs.Where(m => !m.CloudSyncMeta.IsDeleted)
                                                    .OrderBy(m => m.CloudSyncMeta.Name)
                                                    .Select(p =>
                                                            new ProductDatabaseInfo()
                                                            {
                                                              Name = p.CloudSyncMeta.Name,
                                                              Id = p.CloudSyncMeta.Id
                                                            })
                                                    .ToList();
    }

    public override void Save(IProductDatabase productDatabase)
    {
      M2Client.Instance.ProfileMgr.SaveProductDB(productDatabase);
    }

    public override void Load()
    {
      // Clearing the cache makes the next lookup load again from the profile manager.
      _allProducts.Clear();
      GetCurrentProductDatabase();
    }

    /// <summary>
    /// Searches only non-deleted catalogs, so a deleted or null selection gives null.
    /// </summary>
    public override string GetSelectedCatalogName()
    {
      var db = GetAll().FirstOrDefault(p => p.Id == SelectedCatalog);
      if (db == null)
      {
        return null;
      }

      return db.Name;
    }
  }
}
