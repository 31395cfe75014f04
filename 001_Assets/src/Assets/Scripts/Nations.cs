/*
 * Holds the fixed table of the 64 selectable national teams and builds it on demand. GetNations
 * creates a fresh array of Nationality objects on each call, one per team. The separate count
 * field states how many entries that array holds. Each entry starts with a number equal to its
 * position in the array.
 */
using UnityEngine;

/**
 * Little class to store specific values associated with each
 * national team
 */
public class Nations
{
	/// <summary>
	/// Must equal the number of entries GetNations returns. It is a separate literal and is not
	/// read from the array, so adding or removing a team means updating both. Loops that run from 0
	/// to count-1 over the returned array stay in bounds only while the two match.
	/// </summary>
	public static readonly int count = 64;
	/// <summary>
	/// Allocates a new array and 64 new Nationality objects on every call. A caller can change its
	/// copy without affecting other callers, but calling this inside a loop or every frame repeats
	/// the allocation, so cache the result where it is reused.
	/// </summary>
	public static Nationality[] GetNations()
	{
		// Keep the first argument equal to the entry's position, so index 19 holds number 19 and a
		// team's number also serves as its index here. Several display names contain \n to split
		// across two lines, while the next string is always single-line, as in "Czech\nRepublic"
		// and "czech rep.". The third and fourth strings do not always follow the English name:
		// Ukraine's third is "uk", Brazil's is "brasil" and the USA's is "america". Copy them from
		// this table and don't build them from the name.
		return new Nationality [] {
			new Nationality(0,		"USA",										"usa",				"america",				"usa",			170.0f),
			new Nationality(1,		"Poland",									"poland",			"poland",				"polska",				36.0f),
			new Nationality(2,		"Ukraine",									"ukraine",			"uk",					"ukraina",				36.0f),
			new Nationality(3,		"Spain",									"spain",			"spain",				"hiszpania",			140.0f),
			new Nationality(4,		"Germany",									"germany",			"germany",				"niemcy",				36.0f),
			new Nationality(5,		"Italy",									"italy",			"italy",				"wlochy",				300.0f),
			new Nationality(6,		"England",									"england",			"england",				"anglia",				120.0f),
			new Nationality(7,		"Russia",									"russia",			"russia",				"rosja",				120.0f),
			new Nationality(8,		"Croatia",									"croatia",			"hroatia",				"chorwacja",			0.0f),
			new Nationality(9,		"Greece",									"greece",			"greece",				"grecja",				180.0f),
			new Nationality(10,		"Portugal",									"portugal",			"portugal",				"portugalia",			340.0f),
			new Nationality(11,		"Turkey",									"turkey",			"turkey",				"turcja",				120.0f),
			new Nationality(12,		"Uruguay",									"uruguay",			"uruguay",				"urugwaj",				290.0f),
			new Nationality(13,		"Wales",									"wales",			"wales",				"walia",				85.0f),
			new Nationality(14,		"Hungary",									"hungary",			"hungary",				"wegry",				120.0f),
			new Nationality(15,		"Netherlands",								"netherlands",		"netherland",			"holandia",				36.0f),
			new Nationality(16,		"Sweden",									"sweden",			"sweden",				"szwecja",				120.0f),
			new Nationality(17,		"Denmark",									"denmark",			"denmark",				"dania",				120.0f),
			new Nationality(18,		"France",									"france",			"france",				"francja",				300.0f),
			new Nationality(19,		"Czech\nRepublic",							"czech rep.",		"czechrepublic",		"czechy",				340.0f),
			new Nationality(20,		"Ireland",									"ireland",			"ireland",				"irlandia",				300.0f),
			new Nationality(21,		"Albania",									"albania",			"albania",				"albania",				120.0f),
			new Nationality(22,		"Andorra",									"andorra",			"andorra",				"andora", 				120.0f),
			new Nationality(23,		"Argentina",								"argentina",		"argentina",			"argentyna",			120.0f),
			new Nationality(24,		"Armenia",									"armenia",			"armenia",				"armenia",				120.0f),
			new Nationality(25,		"Austria",									"austria",			"austria",				"austria",				120.0f),
			new Nationality(26,		"Azerbaijan",								"azerbaijan",		"azerbaijan",			"azerbejdzan",			120.0f),
			new Nationality(27,		"Belarus",									"belarus",			"belarus",				"bialorus",				120.0f),
			new Nationality(28,		"Belgium",									"belgium",			"belgium",				"belgia",				300.0f),
			new Nationality(29,		"Bolivia",									"bolivia",			"bolivia",				"bolivia",				120.0f),
			new Nationality(30,		"Bosnia and\nHerzegovina",					"bosnia and h.",	"bosniaandherzegovina",	"bosnia_i_hercegowina",	300.0f),
			new Nationality(31,		"Brazil",									"brazil",			"brasil",				"brazylia",				120.0f),
			new Nationality(32,		"Bulgaria",									"bulgaria",			"bulgaria",				"bulgaria",				120.0f),
			new Nationality(33,		"Chile",									"chile",			"chile",				"chile",				300.0f),
			new Nationality(34,		"Columbia",									"columbia",			"columbia",				"kolumbia",				120.0f),
			new Nationality(35,		"Cyprus",									"cyprus",			"cyprus",				"cypr",					120.0f),
			new Nationality(36,		"Ecuador",									"ecuador",			"ecuador",				"ekwador",				120.0f),
			new Nationality(37,		"Estonia",									"estonia",			"estonia",				"estonia",				120.0f),
			new Nationality(38,		"Faroe\nIslands",							"faroe islands",	"faroeislands",			"wyspy_owcze",			120.0f),
			new Nationality(39,		"Finland",									"finland",			"finland",				"finlandia",			300.0f),
			new Nationality(40,		"Venezuela",								"venezuela",		"venezuela",			"wenezuela",			120.0f),
			new Nationality(41,		"Gibraltar",								"gibraltar",		"gibraltar",			"gibraltar",			120.0f),
			new Nationality(42,		"Iceland",									"iceland",			"iceland",				"islandia",				120.0f),
			new Nationality(43,		"Israel",									"israel",			"izrael",				"izrael",				120.0f),
			new Nationality(44,		"Kazakhstan",								"kazakhstan",		"kazakhstan",			"kazachstan",			120.0f),
			new Nationality(45,		"Latvia",									"latvia",			"latvia",				"lotwa",				120.0f),
			new Nationality(46,		"Liechtenstein",							"liechtenstein",	"lichtenstein",			"liechtenstein",		120.0f),
			new Nationality(47,		"Lithuania",								"lithuania",		"lithuania",			"litwa",				120.0f),
			new Nationality(48,		"Luxemburg",								"luxemburg",		"luxemburg",			"luksemburg",			120.0f),
			new Nationality(49,		"Macedonia",								"macedonia",		"macedonia",			"macedonia",			120.0f),
			new Nationality(50,		"Malta",									"malta",			"malta",				"malta",				120.0f),
			new Nationality(51,		"Moldova",									"moldova.",			"moldova",				"moldawia",				300.0f),
			new Nationality(52,		"Montenegro",								"montenegro",		"montenegro",			"czarnogora",			120.0f),
			new Nationality(53,		"Northern\nIreland",						"n ireland",		"northernireland",		"irlandia_polnocna",	120.0f),
			new Nationality(54,		"Norway",									"norway",			"norway",				"norwegia",				120.0f),
			new Nationality(55,		"Paraguay",									"paraguay",			"paraquay",				"paragwaj",				120.0f),
			new Nationality(56,		"Peru",										"peru",				"peru",					"peru",					120.0f),
			new Nationality(57,		"Romania",									"romania",			"romania",				"rumunia",				300.0f),
			new Nationality(58,		"San Marino",								"san marino",		"sanmarino",			"sanmarino",			120.0f),
			new Nationality(59,		"Scotland",									"scotland",			"scotland",				"szkocja",				120.0f),
			new Nationality(60,		"Serbia",									"serbia",			"serbia",				"serbia",				120.0f),
			new Nationality(61,		"Slovakia",									"slovakia",			"slovakia",				"slowacja",				120.0f),
			new Nationality(62,		"Slovenia",									"slovenia",			"slovenia",				"slowenia",				120.0f),
			new Nationality(63,		"Switzerland",								"switzerland",		"switzerland",			"szwajcaria",			120.0f),
		};
	}
}
