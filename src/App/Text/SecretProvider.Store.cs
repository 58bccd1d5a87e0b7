namespace App.Text
{
	/// <summary>
	/// The other part of SecretProvider. The packed store its accessors read is not part of this
	/// source: the cache starts empty and bno, which would unpack an entry, says so.
	/// </summary>
	internal partial class SecretProvider
	{
		internal static readonly string[] CachedStrings = new string[1434];

		private static string bno(int index, int start, int length)
		{
			throw new System.NotSupportedException("the packed string store is not part of this source");
		}

		/// <summary>
		/// The channel's game key, which is kept out of this source: empty.
		/// </summary>
		public static string Rd()
		{
			return string.Empty;
		}
	}
}
