/*
 * Counts named usage events over a time span and saves them to XML with an MD5 checksum over the
 * counts and an identifier. On load, the whole record is discarded if the checksum does not match.
 * Reset gives a new identifier, sets both ends of the span to now and empties the counts, and End
 * moves the span's end to now. Increase, Reset and the XML methods lock on the instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Gartatec.Xmlable;
using System.Xml;
using System.Security.Cryptography;

namespace Gartatec.M2CloudData
{
	[Xmlable("M2UsageStat", IsUnique = true)]
	public class M2UsageStat : IXmlable
	{
		private string _guid;
		private DateTime _from;
		private DateTime _to;
		private Dictionary<string, ulong> _stat;

		public M2UsageStat()
		{
			Reset();
		}

		private void Reset()
		{
			lock (this)
			{
				_guid = Guid.NewGuid().ToString("N");
				_from = DateTime.UtcNow;
				_to = _from;
				_stat = new Dictionary<string, ulong>();
			}
		}

		public void End()
		{
			_to = DateTime.UtcNow;
		}

		public bool IsEmpty
		{
			get { return _stat.Count == 0; }
		}

		/// <summary>
		/// A new key starts from 0. The checked block makes the step past ulong.MaxValue throw; the
		/// catch turns that into a false result, and the count stays at the maximum.
		/// </summary>
		public bool Increase(string key)
		{
			if (string.IsNullOrEmpty(key))
				return false;

			lock (this)
			{
				ulong stat;
				_stat.TryGetValue(key, out stat);
				try
				{
					stat = checked(stat + 1);
				}
				catch
				{
					return false;
				}
				_stat[key] = stat;
				return true;
			}
		}

		public ulong GetStat(string key)
		{
			if (string.IsNullOrEmpty(key))
				return 0;
			ulong value;
			_stat.TryGetValue(key, out value);
			return value;
		}

		public void SetStat(string key, ulong time)
		{
			if (string.IsNullOrEmpty(key))
				return;
			_stat[key] = time;
		}

		public void FromXml(XmlElement xmlEle, IXmlContext cnt)
		{
			lock (this)
			{
				_guid = XmlToolkit.GetAttribute(xmlEle, "guid");
				if (string.IsNullOrEmpty(_guid))
					_guid = Guid.NewGuid().ToString("N");
				_from = XmlToolkit.GetDateTimeAttribute(xmlEle, "from", DateTime.UtcNow);
				_to = XmlToolkit.GetDateTimeAttribute(xmlEle, "to", DateTime.UtcNow);
				// Counts are read from child elements keyed by name, and a missing number defaults
				// to 0.
				XmlToolkit.FromChildElementDict<string, ulong>(xmlEle, cnt, "stat", _stat, new XmlGetAttributeRef<string>(delegate(XmlElement e, string n) { return XmlToolkit.GetAttribute(e, n); }), new XmlGetAttributeStruct<ulong>(delegate(XmlElement e, string n) { return XmlToolkit.GetUInt64Attribute(e, n, 0); }));

				string chksum = XmlToolkit.GetAttribute(xmlEle, "chksum");
				// A mismatch, including a missing chksum attribute, resets to a fresh empty record
				// with a new identifier instead of keeping the loaded counts.
				if (chksum != CalcCheckSum())
					Reset();
			}
		}

		public void ToXml(XmlElement xmlEle, IXmlContext cnt)
		{
			lock (this)
			{
				XmlToolkit.SetAttribute(xmlEle, "guid", _guid);
				XmlToolkit.SetAttribute(xmlEle, "from", _from);
				XmlToolkit.SetAttribute(xmlEle, "to", _to);
				XmlToolkit.ToChildElementDict<string, ulong>(xmlEle, cnt, "stat", _stat, new XmlSetAttribute<string>(delegate(XmlElement e, string n, string v) { XmlToolkit.SetAttribute(e, n, v); }), new XmlSetAttribute<ulong>(delegate(XmlElement e, string n, ulong v) { XmlToolkit.SetAttribute(e, n, v); }));
				XmlToolkit.SetAttribute(xmlEle, "chksum", CalcCheckSum());
			}
		}

		/// <summary>
		/// Feeds each count as the ASCII text of its key followed by its number (so "Open" with 3
		/// adds "Open3"), then the identifier as the final block. Returns the 16-byte hash as 32
		/// upper-case hex digits.
		/// </summary>
		private string CalcCheckSum()
		{
			MD5 md5 = new MD5CryptoServiceProvider();
			ASCIIEncoding encoding = new ASCIIEncoding();
			foreach (KeyValuePair<string, ulong> kv in _stat)
			{
				byte[] pair = encoding.GetBytes(kv.Key + kv.Value.ToString());
				md5.TransformBlock(pair, 0, pair.Length, pair, 0);
			}
			byte[] guid = encoding.GetBytes(_guid);
			md5.TransformFinalBlock(guid, 0, guid.Length);
			byte[] hash = md5.Hash;

			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < hash.Length; ++i)
				sb.AppendFormat("{0:X2}", hash[i]);
			return sb.ToString();
		}

		public DateTime From
		{
			get { return _from; }
		}

		public DateTime To
		{
			get { return _to; }
		}

		public Dictionary<string, ulong> StatItems { get { return _stat; } }
	}
}
