/*
 * Routes product text lookups to a function the host must set before any lookup.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Gartatec.Log;

namespace Gartatec.Production
{
	public static class ProductLocalization
	{
		public static ProductLocalizationFunc LocalizationFunction
		{
			get { return _funLocalization; }
			set { _funLocalization = value; }
		}

		static ProductLocalizationFunc _funLocalization;

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
		internal static string GetLocalization(string key, string def = null)
		{
			if(LocalizationFunction == null)
			{
				string msg = "Set ProductLocalization.LocalizationFunction before using product module.";
				LogProd.LogFatal(msg);
				throw new ProductException(msg);
			}

			string ret = LocalizationFunction(key);

			// Lookup order: the function's result, then def when the function gives null; with
			// neither, the failure is logged as fatal and thrown.
			if(ret != null)
				return ret;

			string failMsg = String.Format("ProductLocalization could not get Localization of key {0}.", key);
			if(def != null)
				return def;

			LogProd.LogFatal(failMsg);
			throw new ProductException(failMsg);
		}
	}
}
