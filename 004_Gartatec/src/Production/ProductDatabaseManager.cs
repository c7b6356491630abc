/*
 * Base for catalog managers, holding the current product database and raising
 * CurrentProductDatabaseChanged when a different one is assigned. A static hook gives each
 * database that ProductFactory creates, once this type is first used, its own temporary folder.
 */
using Gartatec.M2CloudClient;
using System;
using System.Collections.Generic;

namespace Gartatec.Production
{
  public class ProductDatabaseInfo
  {
    public string Name
    {
      get;
      set;
    }
    public string Id
    {
      get;
      set;
    }

    /// <summary>
    /// Returns Name, so showing the info object as text shows the catalog name.
    /// </summary>
    public override string ToString()
    {
      return Name;
    }
  }
  public abstract class ProductDatabaseManager
  {
    #region Fields

    private IProductDatabase _currentProductDatabase;
    public abstract string SelectedCatalog { get; set; }

    #endregion Fields

    #region Events

    public event EventHandler<EventArgs> CurrentProductDatabaseChanged;
    #endregion Events

    #region Constructors

    /// <summary>
    /// Runs once, before the type is first used, so the handler is added a single time. Each new
    /// GUID folder under the temp path keeps two databases from sharing a folder.
    /// </summary>
    static ProductDatabaseManager()
    {
      ProductFactory.Instance.ProductDBCreated += ((s, e) =>
      {
        var tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
        (s as IProductDatabase).XmlZipBaseFolder = tempPath;
      });
    }

    #endregion Constructors

    #region Abstract Methods

    public abstract void Save(IProductDatabase productDatabase);
    public abstract void Load();
    public abstract List<ProductDatabaseInfo> GetAll();
    public abstract string GetSelectedCatalogName();

    #endregion

    #region Virutal Properites

    public IProductDatabase CurrentProductDatabase
    {
      get { return _currentProductDatabase; }
      // On an interface type, != is a reference comparison, so the event fires only when a
      // different instance or null replaces the current one.
      protected set
      {
        if (value != _currentProductDatabase)
        {
          _currentProductDatabase = value;
          CurrentProductDatabaseChanged?.Invoke(this, EventArgs.Empty);
        }
      }
    }

    #endregion Properties
  }
}
