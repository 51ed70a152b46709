using System;
using System.IO;

namespace Wspomagacze
{
	public static class ZapiszWczytaj
	{
		private static readonly string FOLDER_ZAPISU = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Hunters") + Path.DirectorySeparatorChar;

		public static void UzupelnienieBrakow()
		{
			// Must run before NadpiszDane, because File.WriteAllText throws when the folder is
			// missing.
			if (!Directory.Exists(FOLDER_ZAPISU))
			{
				Directory.CreateDirectory(FOLDER_ZAPISU);
			}
		}

		public static bool KatalogZapisu(string plik)
		{
			if (!File.Exists(FOLDER_ZAPISU + plik))
			{
				return false;
			}
			return true;
		}

		public static void NadpiszDane(string plik, string zapisString)
		{
			// Writes only when the file does not exist yet. An existing file is left unchanged.
			if (!KatalogZapisu(plik))
			{
				File.WriteAllText(FOLDER_ZAPISU + plik, zapisString);
			}
		}

		public static string WczytajDane(string plik)
		{
			// Returns the contents of plik in the save folder, or null if there is none.
			if (KatalogZapisu(plik))
			{
				return File.ReadAllText(FOLDER_ZAPISU + plik);
			}
			return null;
		}
	}
}
