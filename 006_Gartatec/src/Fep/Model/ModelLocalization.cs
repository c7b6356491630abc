/*
 * Global key-to-text lookup for the model module through a function that the host must set;
 * GetLocalization throws ShapeException until it is set.
 */
using System;

namespace Gartatec.Fep.Model
{
	public static class ModelLocalization
	{
		private static ModelLocalizationFunc _funLocalization;
		
		public static ModelLocalizationFunc LocalizationFunction
		{
			get { return _funLocalization; }
			set { _funLocalization = value; }
		}

		public static string GetLocalization(string key, string def = null)
		{
			if (_funLocalization == null)
			{
                string msg = "Set ModelLocalization.LocalizationFunction before using Model module.";
                LogModel.LogFatal(msg);
                throw new ShapeException(msg);
			}

			// A null result falls back to def with a warning, or is logged as fatal and thrown
			// when def is null. The fixers always pass English defaults.
			string sRet = _funLocalization(key);
			if (sRet != null)
				return sRet;

			string msg1 = String.Format("ModelLocalization could not get Localization of key {0}.", key);
			if (def != null)
			{
				LogModel.LogWarn(msg1);
				return def;
			}
			LogModel.LogFatal(msg1);
			throw new ShapeException(msg1);
		}
	}
}
