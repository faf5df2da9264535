/*
 * Parses "MAJOR.MINOR.PATCH" strings into three integers and orders versions numerically part by
 * part. The private constructors leave Parse and ParseOrDefault as the only way to build one.
 * Equality, ordering and the operators all go through CompareTo.
 */
using System;
using System.Linq;
using Zallanex.Utils;

namespace Zallanex.Services
{
	public class ClientVersion : IComparable<ClientVersion>, IEquatable<ClientVersion>
	{
		/// <summary>
		/// Replaced by the parsed array; the parameterless constructor leaves it as 0.0.0.
		/// </summary>
		public readonly int[] Version = new int[3];		

		ClientVersion(string version) 
		{
			Version = SplitVersion_ (version);
		}

        ClientVersion()
        {
        }

		/// <summary>
		/// The first differing part decides, so 1.2.10 is less than 1.10.0 because 2 is less than
		/// 10.
		/// </summary>
		public int CompareTo(ClientVersion other)
		{
			for (var i = 0; i < Version.Length; ++i) {
				var thisValue = Version[i];
				var otherValue = other.Version [i];
				var res = thisValue.CompareTo (otherValue);
				if (res != 0)
					return res;
			}
			return 0;
		}

		public int Major { get { return Version [0]; } }
		public int Minor { get { return Version [1]; } }
		public int Patch { get { return Version [2]; } }

		public static Try<ClientVersion> Parse(string version)
		{
			return Try.Invoke (() => new ClientVersion (version));
		}

		/// <summary>
		/// Falls back to 0.0.0 when the parse result carries no Ok value.
		/// </summary>
		public static ClientVersion ParseOrDefault(string version)
		{
            return Parse(version).Ok.ValueOr(new ClientVersion("0.0.0"));
		}

		/// <summary>
		/// Exactly three dot-separated parts are required, and each must parse as an int: "1.2"
		/// throws the format message, and "1.2.x" fails in int.Parse.
		/// </summary>
		private int[] SplitVersion_ (string version) 
		{
			var split = version.Split (new [] {'.'});
			if (split.Length != 3)
				throw new FormatException ("MAJOR.MINOR.PATCH");
			return split.Select (int.Parse).ToArray ();
		}

		public override string ToString ()
		{
			return string.Format ("{0}.{1}.{2}", Major, Minor, Patch);
		}

		public override bool Equals(object obj)
		{
			if (obj != null && obj is ClientVersion) {
				return Equals ((ClientVersion)obj);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return Minor.GetHashCode () + Major.GetHashCode () + Patch.GetHashCode ();
		}

		/// <summary>
		/// Delegates to ==, so two versions are equal when all three parts match.
		/// </summary>
		public bool Equals(ClientVersion other)
		{
			if (!ReferenceEquals(other, null))
				return this == other;
			return false;
		}

		public static bool operator < (ClientVersion lhs, ClientVersion rhs)
		{
			return lhs.CompareTo (rhs) == -1;
		}

		/// <summary>
		/// A reference check comes first, so two nulls are equal and a single null is unequal;
		/// otherwise the parts are compared.
		/// </summary>
		public static bool operator == (ClientVersion lhs, ClientVersion rhs)
		{
			if (ReferenceEquals (lhs, rhs))
				return true;
			if (ReferenceEquals (lhs, null) || ReferenceEquals (rhs, null))
				return false;
			return lhs.CompareTo (rhs) == 0;
		}

		public static bool operator > (ClientVersion lhs, ClientVersion rhs)
		{
			return lhs.CompareTo (rhs) == 1;
		}

		/// <summary>
		/// Defined as negations of &gt; and &lt;, so they agree with CompareTo.
		/// </summary>
		public static bool operator <= (ClientVersion lhs, ClientVersion rhs)
		{
			return !(lhs > rhs);
		}

		public static bool operator >= (ClientVersion lhs, ClientVersion rhs)
		{
			return !(lhs < rhs);
		}

		public static bool operator != (ClientVersion lhs, ClientVersion rhs)
		{
			return !(lhs == rhs);
		}
	}

}
