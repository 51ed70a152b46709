/*
 * Holds one public string field, nazwaGracza, as a plain data object.
 */
namespace Wspomagacze
{
	public class ZapiszObj
	{
		public string nazwaGracza;
	}
}
