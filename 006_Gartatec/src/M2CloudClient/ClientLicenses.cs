/*
 * Builds, once and lazily, a registry of license application types found by reflection in the
 * executing assembly, and creates license client objects from it. The first call to
 * GetLicenseApplications, GetAppLicObjConstructor or CreateLicense runs the scan under a lock, and
 * a non-null _licApps marks it done. Each class tagged with LicenseAppAttribute adds a constructor
 * entry keyed by its upper-cased ApplicationId and a LicenseAppData listing its bool feature
 * properties. CreateLicense looks up that constructor and passes it fresh license data.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Gartatec.Xmlable;
using Gartatec.M2CloudData;
using Gartatec.M2CloudClient;

namespace Gartatec.M2CloudClient
{
	/// <summary>
	/// Pairs one application's info with the feature infos gathered from its LicenseFunAttribute
	/// properties; FunInfos returns the live list that the scan appends to.
	/// </summary>
	public class LicenseAppData
	{
		public LicenseAppData(LicenseAppInfo info)
		{
			_appInfo = info;
		}
		private LicenseAppInfo _appInfo;
		public LicenseAppInfo AppInfo { get { return _appInfo; } }

		private List<LicenseFunInfo> _funs = new List<LicenseFunInfo>();
		public IList<LicenseFunInfo> FunInfos { get { return _funs; } }
	}

	public static class ClientLicenses
	{
		private static void InitLicAppFunInfo()
		{
			// The eagerly created constructor dictionary doubles as the lock object; the null
			// check inside the lock stops a second thread from scanning again.
			lock (_licAppConstructor)
			{
				if (null != _licApps) return;

				_licApps = new List<LicenseAppData>();
				Assembly a = Assembly.GetExecutingAssembly();
				foreach (var t in GetAssemblyTypes(a))
				{
					// Null entries are skipped because GetAssemblyTypes can return a partly loaded
					// array holding nulls for types that failed to load.
					if (null == t || !t.IsClass)
						continue;
					var os = t.GetCustomAttributes(typeof(LicenseAppAttribute), false);
					if (os.Length == 0)
						continue;
					var licApp = os[0] as LicenseAppAttribute;
					if (null == licApp)
						continue;

					if (string.IsNullOrEmpty(licApp.ApplicationId))
						throw new CloudDataException("Invalid ApplicationId definition:" + t.FullName);

					// ApplicationIds must be unique ignoring case, so registering "Sales" after
					// "SALES" throws.
					foreach (var li in _licApps)
					{
						if (string.Compare(li.AppInfo.AppId, licApp.ApplicationId, true) == 0)
							throw new CloudDataException("Invalid ApplicationId definition:" + t.FullName);
					}

					ConstructorInfo ctor = null;
					var ctors = t.GetConstructors(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public);
					for (int n = 0; null != ctors && n < ctors.Length; n++)
					{
						var ci = ctors[n];
						var paras = ci.GetParameters();
						// Only a constructor taking exactly one IM2License qualifies, since
						// CreateLicense invokes it with a single license-data argument.
						if (paras.Length == 1 && paras[0].ParameterType == typeof(IM2License))
						{
							ctor = ci;
							break;
						}
					}
					if (null == ctor)
						throw new CloudDataException("Invalid M2LicenseClient Type:" + t.FullName);
					var key = licApp.ApplicationId.ToUpper();
					if (_licAppConstructor.ContainsKey(key))
						throw new CloudDataException("Invalid M2LicenseClient Type:" + t.FullName);
					_licAppConstructor[key] = ctor;

					var licAppData = new LicenseAppData(licApp.AppInfo);
					_licApps.Add(licAppData);

					var propertys = t.GetProperties();
					for (int n = 0; n < propertys.Length; n++)
					{
						var p = propertys[n];
						var funs = p.GetCustomAttributes(typeof(LicenseFunAttribute), true);
						if (funs.Length == 0)
							continue;
						var licInfo = funs[0] as LicenseFunAttribute;
						if (null == licInfo)
							continue;
						// Feature properties must be bool with a non-empty name, and names must be
						// unique within one application ignoring case.
						if (p.PropertyType != typeof(bool) || string.IsNullOrEmpty(licInfo.Name))
							throw new CloudDataException("Invalid LicenseFun Type:" + t.FullName);
						var lifs = licAppData.FunInfos;
						for (int j = 0; j < lifs.Count; j++)
						{
							if (string.Compare(lifs[j].Name, licInfo.Name, true) == 0)
								throw new CloudDataException("Invalid LicenseFun Type:" + t.FullName);
						}
						lifs.Add(licInfo.FunInfo);
					}
				}
			}
		}

		private static Type[] GetAssemblyTypes(Assembly a)
		{
			try
			{
				return a.GetTypes();
			}
			catch(ReflectionTypeLoadException rte)
			{
				LogCldClient.LogError(rte);
				foreach (var lex in rte.LoaderExceptions)
					LogCldClient.LogError(lex);
				return rte.Types;
			}
			catch (Exception e)
			{
				LogCldClient.LogError(e);
				return new Type[] { };
			}
		}

		private static List<LicenseAppData> _licApps = null;
		public static IList<LicenseAppData> GetLicenseApplications()
		{
			InitLicAppFunInfo();
			return _licApps;
		}

		private static Dictionary<string, ConstructorInfo> _licAppConstructor = new Dictionary<string, ConstructorInfo>();
		internal static ConstructorInfo GetAppLicObjConstructor(string app)
		{
			InitLicAppFunInfo();
			if (string.IsNullOrEmpty(app))
				return null;
			ConstructorInfo ctor;
			// The argument is upper-cased to match the stored keys, so "abc" finds an app
			// registered as "Abc"; an unknown id gives null.
			_licAppConstructor.TryGetValue(app.ToUpper(), out ctor);
			return ctor;
		}

		public static IM2LicenseClient CreateLicense(string app)
		{
			var constructor = GetAppLicObjConstructor(app);
			if (null == constructor)
				return null;
			// The result is null if the created object does not implement IM2LicenseClient.
			var lic = constructor.Invoke(new object[] { CloudFactory.Instance.CreateLicenseData() }) as IM2LicenseClient;
			return lic;
		}

	}

}
