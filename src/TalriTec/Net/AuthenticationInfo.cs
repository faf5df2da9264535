/*
 * Holds authentication values as key-value pairs in an Indexer seeded with the platform name,
 * fills them from a "key=value" string or an AMF array, and copies them out through FillKeys or
 * ToString.
 */
namespace TalriTec.Net
{
	using Collections;
	using TalriTec.Utils;
	using Interlace.Amf;

	public class AuthenticationInfo
	{
		public AuthenticationInfo()
		{
			indexer = new Indexer();
			indexer["platform"] = PlatformUtility.GetPlatformName();
		}

		public const string userVaribleName = "setCookie[user]";
		public const string accountVaribleName = "setCookie[account]";

		public Indexer indexer;

		public string User
		{
			get { return (string)indexer[userVaribleName]; }
			set { indexer[userVaribleName] = value;}
		}
		public string Account
		{
			get { return (string)indexer[accountVaribleName]; }
			set { indexer[accountVaribleName] = value; }
		}
		public string Config
		{
			get { return (string)indexer["config"]; }
			set { indexer["config"] = value; }
		}

		public bool IsValid
		{
			// Config is not required; both cookie entries must be non-null.
			get { return User != null && Account != null; }
		}

		/// <summary>
		/// Fields are split on ';' and ','. Only fields containing '=' are kept; each is split at
		/// its first '=' and loses the leading spaces of its key. For " setCookie[user]=a=b" the
		/// key is "setCookie[user]" and the value "a=b".
		/// </summary>
		public void Parse(string source)
		{
			var authFields = source.Split(';', ',');
			for (int i = 0; i < authFields.Length; i++)
			{
				if (authFields[i].Contains("="))
				{
					var keyValue = authFields[i].Split(new[] { '=' }, 2);
					var key = keyValue[0];
					while (key.StartsWith(" "))
						key = key.Substring(1);
					indexer[key] = keyValue[1];
				}
			}
		}

		public void Parse(AmfArray amf)
		{
			var dictionary = amf.AssociativeElements;
			if (dictionary.ContainsKey(userVaribleName))
				User = (string)dictionary[userVaribleName];
			if (dictionary.ContainsKey(accountVaribleName))
				Account = (string)dictionary[accountVaribleName];
			if (dictionary.ContainsKey("config"))
				Config = (string)dictionary["config"];
		}

		public void FillKeys(Indexer enterKeys)
		{
			foreach (var keyvalue in indexer.table)
			{
				enterKeys.Add(keyvalue.Key, keyvalue.Value);
			}
		}

		/// <summary>
		/// The Config and platform entries are kept.
		/// </summary>
		public void Clear()
		{
			User = null;
			Account = null;
		}

		public override string ToString()
		{
			var s = string.Empty;
			if (indexer != null)
			{
				foreach (var keyValue in indexer.table)
				{
					s += keyValue.Key + "=" + keyValue.Value + ";";
				}
			}
			return s;
		}
	}
}
