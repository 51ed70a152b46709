/*
 * Turns a species and a numeric score into a random price and a rarity label, each from its own
 * species-specific score bands, and maps that label to a badge sprite. The labels
 * WyliczRzadkoscTrofeum returns are the cases NadajOdznake switches on, so a label renamed in one
 * must be renamed in the other.
 */
using System;
using UnityEngine;

public static class KontrolerWyliczen
{
	/// <summary>
	/// Price for a shot animal. Unity's integer Random.Range excludes its max, so Range(100, 150)
	/// yields 100 to 149. A score outside every listed band for its species leaves the price at 0.
	/// </summary>
	public static int WycenZwierze(MenadzerZwierzecia zwierze, float ocena)
	{
		int cena = 0;
		// A zero score is priced first, and only for Lis_Rudy, Sarna and Jelen; every band below
		// requires a score above 0, so none of them overwrites this price.
		if (ocena == 0f)
		{
			if (zwierze.zwierze.gatunek == Zwierzeta.Gatunek.Lis_Rudy)
			{
				cena = UnityEngine.Random.Range(100, 150);
			}
			if (zwierze.zwierze.gatunek == Zwierzeta.Gatunek.Sarna || zwierze.zwierze.gatunek == Zwierzeta.Gatunek.Jelen)
			{
				cena = UnityEngine.Random.Range(70, 125);
			}
		}
		if (zwierze.zwierze.gatunek == Zwierzeta.Gatunek.Lis_Rudy)
		{
			// Price bands exclude their lower bound and include their upper one: a Lis_Rudy score
			// of 8 gives 150 to 209, while 8.01 gives 210 to 309.
			if (ocena > 0f && ocena <= 8f)
			{
				cena = UnityEngine.Random.Range(150, 210);
			}
			if (ocena > 8f && ocena <= 11f)
			{
				cena = UnityEngine.Random.Range(210, 310);
			}
			if (ocena > 11f && ocena <= 17f)
			{
				cena = UnityEngine.Random.Range(310, 470);
			}
		}
		if (zwierze.zwierze.gatunek == Zwierzeta.Gatunek.Sarna)
		{
			if (ocena > 0f && ocena <= 46f)
			{
				cena = UnityEngine.Random.Range(125, 174);
			}
			if (ocena > 46f && ocena <= 57f)
			{
				cena = UnityEngine.Random.Range(174, 251);
			}
			if (ocena > 57f && ocena <= 73f)
			{
				cena = UnityEngine.Random.Range(251, 320);
			}
		}
		if (zwierze.zwierze.gatunek == Zwierzeta.Gatunek.Jelen)
		{
			if (ocena > 0f && ocena <= 116f)
			{
				cena = UnityEngine.Random.Range(125, 185);
			}
			if (ocena > 116f && ocena <= 144f)
			{
				cena = UnityEngine.Random.Range(185, 273);
			}
			if (ocena > 144f && ocena <= 173f)
			{
				cena = UnityEngine.Random.Range(273, 340);
			}
		}
		// A negative score matches no condition, so cena stays 0.
		return cena;
	}

	/// <summary>
	/// Returns an empty string when the score reaches the top cap, for example 18 or more for Lis_Rudy.
	/// NadajOdznake then maps that to the brak badge.
	/// </summary>
	public static string WyliczRzadkoscTrofeum(float trofeum, Zwierzeta.Gatunek gatunek, MenadzerZwierzecia zwierze)
	{
		string rzadkosc = "";
		// This check reads the animal's own species and plec, not the gatunek argument, and
		// returns before any band is tested; NadajOdznake has no case for this label, so it gets
		// the default badge.
		if (zwierze.zwierze.gatunek != Zwierzeta.Gatunek.Lis_Rudy && trofeum == 0f && zwierze.zwierze.plec == "Samica")
		{
			rzadkosc = "Pospolity Trywialny";
			return rzadkosc;
		}
		if (gatunek == Zwierzeta.Gatunek.Lis_Rudy)
		{
			// Rarity bands include their lower bound, unlike the price bands: a Lis_Rudy trofeum
			// of 8.5 is Pospolity here but is priced in the 210 to 309 band, and any negative
			// trofeum also counts as Pospolity.
			if (trofeum < 9f)
			{
				rzadkosc = "Pospolity";
			}
			if (trofeum >= 9f && trofeum < 12f)
			{
				rzadkosc = "Rzadki";
			}
			if (trofeum >= 12f && trofeum < 16f)
			{
				rzadkosc = "Bardzo Rzadki";
			}
			if (trofeum >= 16f && trofeum < 18f)
			{
				rzadkosc = "Legendarny";
			}
		}
		if (gatunek == Zwierzeta.Gatunek.Sarna)
		{
			if (trofeum < 47f)
			{
				rzadkosc = "Pospolity";
			}
			if (trofeum >= 47f && trofeum < 58f)
			{
				rzadkosc = "Rzadki";
			}
			if (trofeum >= 58f && trofeum < 72f)
			{
				rzadkosc = "Bardzo Rzadki";
			}
			if (trofeum >= 72f && trofeum < 74f)
			{
				rzadkosc = "Legendarny";
			}
		}
		if (gatunek == Zwierzeta.Gatunek.Jelen)
		{
			if (trofeum < 117f)
			{
				rzadkosc = "Pospolity";
			}
			if (trofeum >= 117f && trofeum < 145f)
			{
				rzadkosc = "Rzadki";
			}
			if (trofeum >= 145f && trofeum < 172f)
			{
				rzadkosc = "Bardzo Rzadki";
			}
			if (trofeum >= 172f && trofeum < 174f)
			{
				rzadkosc = "Legendarny";
			}
		}
		return rzadkosc;
	}

	public static Sprite NadajOdznake(string ocena)
	{
		// Matching is exact and case-sensitive; any other string, including an empty one, null or
		// "Pospolity Trywialny", falls to default.
		switch (ocena)
		{
		default:
			return Assety.instancja.brakOcena;
		case "Pospolity":
			return Assety.instancja.brazOcena;
		case "Rzadki":
			return Assety.instancja.srebroOcena;
		case "Bardzo Rzadki":
			return Assety.instancja.zlotoOcena;
		case "Legendarny":
			return Assety.instancja.diamentOcena;
		}
	}
}
