/*
 * Holds four two-letter upper-case language codes as static read-only strings.
 */
using UnityEngine;

public class LanguageCode
{
	public static readonly string KO = "KO";
	public static readonly string JA = "JA";
	public static readonly string EN = "EN";
	public static readonly string VI = "VI";
}
