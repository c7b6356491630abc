/*
 * Keeps a list of usage stat records for XML storage, capped at the 100 most recent.
 */
using System.Collections.Generic;
using Gartatec.Xmlable;
using System.Xml;

namespace Gartatec.M2CloudData
{
	[Xmlable("M2UsageStats", IsUnique = true)]
	public class M2UsageStats : IXmlable
	{
		private List<M2UsageStat> _stats = new List<M2UsageStat>();

		public IEnumerable<M2UsageStat> Stats
		{
			get { return _stats; }
		}

		public bool IsEmpty
		{
			get { return _stats.Count == 0; }
		}

		public void Reset()
		{
			_stats.Clear();
		}

		/// <summary>
		/// Null or empty records are ignored. Adding a 101st record drops the oldest one from the
		/// front, so the list keeps the newest 100.
		/// </summary>
		public void Merge(M2UsageStat stat)
		{
			if (stat == null || stat.IsEmpty)
				return;
			_stats.Add(stat);
			if (_stats.Count > 100)
				_stats.RemoveRange(0, _stats.Count - 100);
		}

		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.FromChildElement(xmlEle, cnt, "stats", _stats);
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			XmlToolkit.ToChildElement(xmlEle, cnt, "stats", _stats);
		}
	}
}
