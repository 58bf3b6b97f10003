/*
 * Build-wide constants: the target store, its display name and the debug flag.
 */
namespace model
{
	public class Runtime
	{
		public static readonly EStores STORE = EStores.GooglePlay;
		public static readonly string STORE_NAME = "Google Play";
		public static readonly bool DEBUG = false;
	}
}
