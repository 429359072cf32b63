/// <summary>
/// Holds the mail handler's hidden strings. They are not decoded: each carries its own name.
/// </summary>
public static class ETCData
{
	/// <summary>
	/// Hidden strings of PacketMail, by name.
	/// </summary>
	public static class ReplaceXorString
	{
		/// <summary>
		/// Each constant holds exactly the same text as its own identifier, so reading one returns
		/// its name. Renaming an identifier leaves the literal untouched, and the name and value
		/// then no longer match. Keep both in step when editing.
		/// </summary>
		public const string c0f377aa4e1e8a97cd1ac8ba22e0928ce = "c0f377aa4e1e8a97cd1ac8ba22e0928ce";
		public const string c1ee8e7e93bfbab6d9ec577e42081b4fc = "c1ee8e7e93bfbab6d9ec577e42081b4fc";
		public const string c29c5500c730a70c11ffb0b46cf8c5ced = "c29c5500c730a70c11ffb0b46cf8c5ced";
		public const string c2df21b226f2dfd773541e7fd966554b5 = "c2df21b226f2dfd773541e7fd966554b5";
		public const string c4c957c50da1353039d9344e415039630 = "c4c957c50da1353039d9344e415039630";
		public const string c4d5095e2ff3f55c09cf831911e641ca0 = "c4d5095e2ff3f55c09cf831911e641ca0";
		public const string c59b8cc5ed71de47a178cf98899bef4f7 = "c59b8cc5ed71de47a178cf98899bef4f7";
		public const string c650b81304ccec3e0068badbc63cd7d9c = "c650b81304ccec3e0068badbc63cd7d9c";
		public const string c92c1cb6f987bab471dad77f59ca8b523 = "c92c1cb6f987bab471dad77f59ca8b523";
		public const string c9ea62f53133afca9c5c9ac30c0a93496 = "c9ea62f53133afca9c5c9ac30c0a93496";
		public const string cca39a2a2734b4c2b2b7143021ca65066 = "cca39a2a2734b4c2b2b7143021ca65066";
		public const string cca9e528415bce8ce75d35059d353853c = "cca9e528415bce8ce75d35059d353853c";
		public const string ccfc610fee7ec5c18c809333cf5365c8b = "ccfc610fee7ec5c18c809333cf5365c8b";
		public const string cea746493849800241d971d2dc7de8aab = "cea746493849800241d971d2dc7de8aab";
		public const string cf335148160bbe731c17904b25205d63a = "cf335148160bbe731c17904b25205d63a";
		public const string cf6a3970a3bd576e72a91071a1c26676e = "cf6a3970a3bd576e72a91071a1c26676e";
		public const string cffa6f886b11292356639c1cf02440ce9 = "cffa6f886b11292356639c1cf02440ce9";
		public const string cffab7a980fe7c75372ba911b3e7998be = "cffab7a980fe7c75372ba911b3e7998be";
	}
}
