/*
 * Holds a fixed table of federal district courts as shared static instances and offers two ways to
 * find one: an exact lookup by short code and a fuzzy lookup by free-text name. The fuzzy path
 * runs FuzzyMatchName, which normalizes the input and each district's BriefName with FormatString
 * (uppercase, split into words, drop words close to filler terms, sort) and scores each pair with
 * fuzzy_match, a Levenshtein-based percentage. GetEnumerable supplies the candidates for that
 * scan, so a district can be found by name only if it is yielded there. The code constants tie
 * each static instance to its arm in the exact-lookup switch.
 */
using Fastenshtein;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZALDERIX.Data
{

	/// <summary>
	/// Static, with only readonly and const data, so callers need no setup and no call order; the
	/// district objects are built by the type's static initialization before any of its static
	/// fields are read.
	/// </summary>
	public static class FederalDistricts
	{

		/// <summary>
		/// Returns the district whose normalized BriefName scores above 90 against the normalized
		/// input, or null when none does. Example: 'Northern District of California' becomes
		/// 'CALIFORNIA NORTHERN', the same string 'California, Northern' becomes, so it scores 100.
		/// A bare 'Texas' becomes 'TEXAS', which against 'EASTERN TEXAS' has sum 18 and distance 8,
		/// so (18-8)/18 rounds to 56; states with several districts need their division word in the
		/// input to match at all.
		/// </summary>
		public static FederalDistrict FuzzyMatchName(string name)
		{
			// Null, empty or whitespace-only input stops here with null, before any Levenshtein
			// object is built or any district is scored.
			if(string.IsNullOrWhiteSpace(name)) return null;

			// Filler words removed from both sides before scoring. Removal is fuzzy too: a word is
			// dropped when it scores 90 or more against any of these, so 'DISTRCT' (sum 15,
			// distance 1, score 93) is dropped like 'DISTRICT', while 'OFF' against 'OF' (sum 5,
			// distance 1, score 80) is kept. The array is rebuilt on every call.
			var exclusions = new Levenshtein[]
			{
				new Levenshtein("DISTRICT"),
				new Levenshtein("COURT"),
				new Levenshtein("OF"),
				new Levenshtein("THE"),
				new Levenshtein("FOR")
			};

			// If every word of the input is a filler word, e.g. 'District Court', the result is
			// empty; StoredLength is then 0, fuzzy_match returns 0 for every district, and the
			// method returns null.
			var formatted_input = FormatString(name, exclusions);

			// One Levenshtein holds the normalized input and is reused against every candidate;
			// each district's normalized BriefName is passed as the other side.
			var lev = new Levenshtein(formatted_input);
			// Each BriefName is normalized again on every call rather than cached. A score must
			// exceed 90, which after rounding means a ratio of at least 0.905. OrderBy is a stable
			// sort, so equal top scores resolve to the district that comes first in GetEnumerable.
			// Threshold example: 'Northern District of Virginia' gives 'NORTHERN VIRGINIA' (17
			// chars); against West Virginia's 'NORTHERN VIRGINIA WEST' (22) the distance is 5, so
			// (39-5)/39 rounds to 87 and that district is rejected.
			var best_match =
				(from fd in GetEnumerable()
				 let score = fuzzy_match(lev, FormatString(fd.BriefName, exclusions))
				 where score > 90
				 orderby score descending
				 select fd).FirstOrDefault();
			// FirstOrDefault on an empty result yields null, so no candidate above the threshold
			// and a blank input both end as null.
			return best_match;
		}

		/// <summary>
		/// Scores similarity from 0 to 100 as (len(a)+len(b)-distance)/(len(a)+len(b)), rounded.
		/// The denominator is the sum of both lengths, not the longer one, and the distance never
		/// exceeds the longer length, so a score never falls below shorter/sum: unrelated 3-letter
		/// words 'ABC' and 'XYZ' give (6-3)/6 = 50. Both callers rely on this scale with their
		/// cut-offs of 90.
		/// </summary>
		internal static int fuzzy_match(Levenshtein lev, string other)
		{
			// Guards the division below against a zero denominator; returning 0 also means an
			// empty string never matches anything, not even another empty string.
			if(lev.StoredLength == 0 || other.Length == 0) return 0;
			// Holds the sum of both lengths, e.g. 7 + 7 = 14 for 'ALABAMA' against 'ALABAMA'.
			var longestString = lev.StoredLength + other.Length;
			// Edit distance from the stored string to other, counting single-character insertions,
			// deletions and substitutions; a swap of two adjacent letters costs 2.
			var dist = lev.DistanceFrom(other);

			double ratio;
			// An exact match gives ratio 1, the same value the general formula would give with a
			// distance of 0.
			if(dist == 0)
				ratio = 1;
			else
			{
				// The cast to double comes before the division, so the ratio is not truncated to 0
				// by integer division. Example: 'ALABAMA MIDDLE' against 'ALABAMA MIDDEL' has sum
				// 28 and distance 2, so 26/28 = 0.9286.
				ratio = (double)(longestString - dist) / longestString;
			}
			// Scales to a whole percentage; 0.9286 becomes 92.86 and rounds to 93. Math.Round with
			// no mode sends exact halves to the even neighbour.
			return (int)Math.Round(ratio * 100);
		}

		
		/// <summary>
		/// Normalizes a name into its significant words, uppercased, sorted and joined by single
		/// spaces, so word order, punctuation and filler words do not affect comparison. Example:
		/// 'Middle District of Alabama' yields MIDDLE, DISTRICT, OF, ALABAMA; DISTRICT and OF score
		/// 100 against the exclusions and are dropped; the rest sort to 'ALABAMA MIDDLE', the same
		/// result as the brief form 'Alabama, Middle'. Every word is scored against every
		/// exclusion, and Max throws if exclusions is empty.
		/// </summary>
		internal static string FormatString(string input, Levenshtein[] exclusions)
		{
			// Uppercasing first makes the exclusion test and the sort ignore the input's letter
			// case; the invariant culture keeps the result the same under any machine locale.
			input = input.ToUpperInvariant();
			// \w+ treats every non-word character as a separator, so commas, periods and hyphens
			// never reach the output, and a word written with inner periods splits into several
			// words. Surviving words are sorted with the default string comparer before joining,
			// which is what makes 'Alabama, Middle' and 'Middle District of Alabama' compare
			// equal.
			return string.Join(" ",
				from word in 
					from Match r in Regex.Matches(input, @"\w+", RegexOptions.Compiled)
					select r.Value
				where exclusions.Select(ex => fuzzy_match(ex, word)).Max() < 90
				orderby word
				select word);
		}

		/// <summary>
		/// Each ...Code constant below is used twice: as the first constructor argument of the
		/// matching static FederalDistrict field and as a case label in GetFederalDistrictFromCode.
		/// Being const, they can serve as constant patterns in the switch and are available to the
		/// field initializers regardless of declaration order.
		/// </summary>
		public const string AlabamaMiddleCode = "ALMD";

		public const string AlabamaNorthernCode = "ALND";

		public const string AlabamaSouthernCode = "ALSD";

		public const string AlaskaCode = "AKD";

		public const string ArizonaCode = "AZD";

		public const string ArkansasEasternCode = "ARED";

		public const string ArkansasWesternCode = "ARWD";

		public const string CaliforniaCentralCode = "CACD";

		public const string CaliforniaEasternCode = "CAED";

		public const string CaliforniaNorthernCode = "CAND";

		public const string CaliforniaSouthernCode = "CASD";

		public const string ColoradoCode = "COD";

		public const string ConnecticutCode = "CTD";

		public const string DelawareCode = "DED";

		public const string DistrictOfColumbiaCode = "DCD";

		public const string FloridaMiddleCode = "FLMD";

		public const string FloridaNorthernCode = "FLND";

		public const string FloridaSouthernCode = "FLSD";

		public const string GeorgiaMiddleCode = "GAMD";

		public const string GeorgiaNorthernCode = "GAND";

		public const string GeorgiaSouthernCode = "GASD";

		public const string GuamCode = "GUD";

		public const string HawaiiCode = "HID";

		public const string IdahoCode = "IDD";

		public const string IllinoisCentralCode = "ILCD";

		public const string IllinoisNorthernCode = "ILND";

		public const string IllinoisSouthernCode = "ILSD";

		public const string IndianaNorthernCode = "INND";

		public const string IndianaSouthernCode = "INSD";

		public const string IowaNorthernCode = "IAND";

		public const string IowaSouthernCode = "IASD";

		public const string KansasCode = "KSD";

		public const string KentuckyEasternCode = "KYED";

		public const string KentuckyWesternCode = "KYWD";

		public const string LouisianaEasternCode = "LAED";

		public const string LouisianaMiddleCode = "LAMD";

		public const string LouisianaWesternCode = "LAWD";

		public const string MaineCode = "MED";

		public const string MarylandCode = "MDD";

		public const string MassachusettsCode = "MAD";

		public const string MichiganEasternCode = "MIED";

		public const string MichiganWesternCode = "MIWD";

		public const string MinnesotaCode = "MND";

		public const string MississippiNorthernCode = "MSND";

		public const string MississippiSouthernCode = "MSSD";

		public const string MissouriEasternCode = "MOED";

		public const string MissouriWesternCode = "MOWD";

		public const string MontanaCode = "MTD";

		public const string NebraskaCode = "NED";

		public const string NevadaCode = "NVD";

		public const string NewHampshireCode = "NHD";

		public const string NewJerseyCode = "NJD";

		public const string NewMexicoCode = "NMD";

		public const string NewYorkEasternCode = "NYED";

		public const string NewYorkNorthernCode = "NYND";

		public const string NewYorkSouthernCode = "NYSD";

		public const string NewYorkWesternCode = "NYWD";

		public const string NorthCarolinaEasternCode = "NCED";

		public const string NorthCarolinaMiddleCode = "NCMD";

		public const string NorthCarolinaWesternCode = "NCWD";

		public const string NorthDakotaCode = "NDD";

		public const string NorthernMarianaIslandsCode = "NMID";

		public const string OhioNorthernCode = "OHND";

		public const string OhioSouthernCode = "OHSD";

		public const string OklahomaEasternCode = "OKED";

		public const string OklahomaNorthernCode = "OKND";

		public const string OklahomaWesternCode = "OKWD";

		public const string OregonCode = "ORD";

		public const string PennsylvaniaEasternCode = "PAED";

		public const string PennsylvaniaMiddleCode = "PAMD";

		public const string PennsylvaniaWesternCode = "PAWD";

		public const string PuertoRicoCode = "PRD";

		public const string RhodeIslandCode = "RID";

		public const string SouthCarolinaCode = "SCD";

		public const string SouthDakotaCode = "SDD";

		public const string TennesseeEasternCode = "TNED";

		public const string TennesseeMiddleCode = "TNMD";

		public const string TennesseeWesternCode = "TNWD";

		public const string TexasEasternCode = "TXED";

		public const string TexasNorthernCode = "TXND";

		public const string TexasSouthernCode = "TXSD";

		public const string TexasWesternCode = "TXWD";

		public const string UtahCode = "UTD";

		public const string VermontCode = "VTD";

		public const string VirginIslandsCode = "VID";

		public const string VirginiaEasternCode = "VAED";

		public const string VirginiaWesternCode = "VAWD";

		public const string WashingtonEasternCode = "WAED";

		public const string WashingtonWesternCode = "WAWD";

		public const string WestVirginiaNorthernCode = "WVND";

		public const string WestVirginiaSouthernCode = "WVSD";

		public const string WisconsinEasternCode = "WIED";

		public const string WisconsinWesternCode = "WIWD";

		public const string WyomingCode = "WYD";

		/// <summary>
		/// Exact lookup by code: matching is whole-string, ordinal and case-sensitive, with no
		/// trimming, so a lowercase or padded code returns null. The returned object is the same
		/// static instance that GetEnumerable yields and FuzzyMatchName can return, so reference
		/// comparison between results of the three paths works.
		/// </summary>
		public static FederalDistrict GetFederalDistrictFromCode(string code)
		{
			// A null code matches none of the constant arms, including "", and falls to the
			// discard, so it returns null rather than throwing; the explicit "" arm gives the same
			// result the discard would.
			return code switch
			{
				"" => null,
				AlabamaMiddleCode => AlabamaMiddle,
				AlabamaNorthernCode => AlabamaNorthern,
				AlabamaSouthernCode => AlabamaSouthern,
				AlaskaCode => Alaska,
				ArizonaCode => Arizona,
				ArkansasEasternCode => ArkansasEastern,
				ArkansasWesternCode => ArkansasWestern,
				CaliforniaCentralCode => CaliforniaCentral,
				CaliforniaEasternCode => CaliforniaEastern,
				CaliforniaNorthernCode => CaliforniaNorthern,
				CaliforniaSouthernCode => CaliforniaSouthern,
				ColoradoCode => Colorado,
				ConnecticutCode => Connecticut,
				DelawareCode => Delaware,
				DistrictOfColumbiaCode => DistrictOfColumbia,
				FloridaMiddleCode => FloridaMiddle,
				FloridaNorthernCode => FloridaNorthern,
				FloridaSouthernCode => FloridaSouthern,
				GeorgiaMiddleCode => GeorgiaMiddle,
				GeorgiaNorthernCode => GeorgiaNorthern,
				GeorgiaSouthernCode => GeorgiaSouthern,
				GuamCode => Guam,
				HawaiiCode => Hawaii,
				IdahoCode => Idaho,
				IllinoisCentralCode => IllinoisCentral,
				IllinoisNorthernCode => IllinoisNorthern,
				IllinoisSouthernCode => IllinoisSouthern,
				IndianaNorthernCode => IndianaNorthern,
				IndianaSouthernCode => IndianaSouthern,
				IowaNorthernCode => IowaNorthern,
				IowaSouthernCode => IowaSouthern,
				KansasCode => Kansas,
				KentuckyEasternCode => KentuckyEastern,
				KentuckyWesternCode => KentuckyWestern,
				LouisianaEasternCode => LouisianaEastern,
				LouisianaMiddleCode => LouisianaMiddle,
				LouisianaWesternCode => LouisianaWestern,
				MaineCode => Maine,
				MarylandCode => Maryland,
				MassachusettsCode => Massachusetts,
				MichiganEasternCode => MichiganEastern,
				MichiganWesternCode => MichiganWestern,
				MinnesotaCode => Minnesota,
				MississippiNorthernCode => MississippiNorthern,
				MississippiSouthernCode => MississippiSouthern,
				MissouriEasternCode => MissouriEastern,
				MissouriWesternCode => MissouriWestern,
				MontanaCode => Montana,
				NebraskaCode => Nebraska,
				NevadaCode => Nevada,
				NewHampshireCode => NewHampshire,
				NewJerseyCode => NewJersey,
				NewMexicoCode => NewMexico,
				NewYorkEasternCode => NewYorkEastern,
				NewYorkNorthernCode => NewYorkNorthern,
				NewYorkSouthernCode => NewYorkSouthern,
				NewYorkWesternCode => NewYorkWestern,
				NorthCarolinaEasternCode => NorthCarolinaEastern,
				NorthCarolinaMiddleCode => NorthCarolinaMiddle,
				NorthCarolinaWesternCode => NorthCarolinaWestern,
				NorthDakotaCode => NorthDakota,
				NorthernMarianaIslandsCode => NorthernMarianaIslands,
				OhioNorthernCode => OhioNorthern,
				OhioSouthernCode => OhioSouthern,
				OklahomaEasternCode => OklahomaEastern,
				OklahomaNorthernCode => OklahomaNorthern,
				OklahomaWesternCode => OklahomaWestern,
				OregonCode => Oregon,
				PennsylvaniaEasternCode => PennsylvaniaEastern,
				PennsylvaniaMiddleCode => PennsylvaniaMiddle,
				PennsylvaniaWesternCode => PennsylvaniaWestern,
				PuertoRicoCode => PuertoRico,
				RhodeIslandCode => RhodeIsland,
				SouthCarolinaCode => SouthCarolina,
				SouthDakotaCode => SouthDakota,
				TennesseeEasternCode => TennesseeEastern,
				TennesseeMiddleCode => TennesseeMiddle,
				TennesseeWesternCode => TennesseeWestern,
				TexasEasternCode => TexasEastern,
				TexasNorthernCode => TexasNorthern,
				TexasSouthernCode => TexasSouthern,
				TexasWesternCode => TexasWestern,
				UtahCode => Utah,
				VermontCode => Vermont,
				VirginIslandsCode => VirginIslands,
				VirginiaEasternCode => VirginiaEastern,
				VirginiaWesternCode => VirginiaWestern,
				WashingtonEasternCode => WashingtonEastern,
				WashingtonWesternCode => WashingtonWestern,
				WestVirginiaNorthernCode => WestVirginiaNorthern,
				WestVirginiaSouthernCode => WestVirginiaSouthern,
				WisconsinEasternCode => WisconsinEastern,
				WisconsinWesternCode => WisconsinWestern,
				WyomingCode => Wyoming,
				_ => null,
			};
		}


		/// <summary>
		/// Each district is built once during static initialization and shared by every caller; the
		/// fields are readonly, so the references cannot be swapped after startup. FuzzyMatchName
		/// compares against BriefName, so the brief form here determines what free text can find
		/// each district.
		/// </summary>
		public static readonly FederalDistrict AlabamaMiddle = new FederalDistrict(AlabamaMiddleCode, "Middle District of Alabama", "Alabama, Middle", "https://www.almd.uscourts.gov/");

		public static readonly FederalDistrict AlabamaNorthern = new FederalDistrict(AlabamaNorthernCode, "Northern District of Alabama", "Alabama, Northern", "https://www.alnd.uscourts.gov/");

		public static readonly FederalDistrict AlabamaSouthern = new FederalDistrict(AlabamaSouthernCode, "Southern District of Alabama", "Alabama, Southern", "https://www.alsd.uscourts.gov/");

		/// <summary>
		/// Single-district states keep only the state name in the brief form, so the input 'Alaska'
		/// or 'District of Alaska' normalizes to 'ALASKA' and scores 100.
		/// </summary>
		public static readonly FederalDistrict Alaska = new FederalDistrict(AlaskaCode, "District of Alaska", "Alaska", "https://www.akd.uscourts.gov/");

		public static readonly FederalDistrict Arizona = new FederalDistrict(ArizonaCode, "District of Arizona", "Arizona", "https://www.azd.uscourts.gov/");

		public static readonly FederalDistrict ArkansasEastern = new FederalDistrict(ArkansasEasternCode, "Eastern District of Arkansas", "Arkansas, Eastern", "https://www.are.uscourts.gov/");

		public static readonly FederalDistrict ArkansasWestern = new FederalDistrict(ArkansasWesternCode, "Western District of Arkansas", "Arkansas, Western", "https://www.arwd.uscourts.gov/");

		public static readonly FederalDistrict CaliforniaCentral = new FederalDistrict(CaliforniaCentralCode, "Central District of California", "California, Central", "https://www.cacd.uscourts.gov/");

		public static readonly FederalDistrict CaliforniaEastern = new FederalDistrict(CaliforniaEasternCode, "Eastern District of California", "California, Eastern", "https://www.caed.uscourts.gov/");

		public static readonly FederalDistrict CaliforniaNorthern = new FederalDistrict(CaliforniaNorthernCode, "Northern District of California", "California, Northern", "https://www.cand.uscourts.gov/");

		public static readonly FederalDistrict CaliforniaSouthern = new FederalDistrict(CaliforniaSouthernCode, "Southern District of California", "California, Southern", "https://www.casd.uscourts.gov/");

		public static readonly FederalDistrict Colorado = new FederalDistrict(ColoradoCode, "District of Colorado", "Colorado", "https://www.cod.uscourts.gov/");

		public static readonly FederalDistrict Connecticut = new FederalDistrict(ConnecticutCode, "District of Connecticut", "Connecticut", "https://www.ctd.uscourts.gov/");

		public static readonly FederalDistrict Delaware = new FederalDistrict(DelawareCode, "District of Delaware", "Delaware", "https://www.ded.uscourts.gov/");

		/// <summary>
		/// Both DISTRICT and OF are filler words, so this brief name normalizes to the single word
		/// 'COLUMBIA'; an input of just 'Columbia' matches it with 100.
		/// </summary>
		public static readonly FederalDistrict DistrictOfColumbia = new FederalDistrict(DistrictOfColumbiaCode, "District of Columbia", "District of Columbia", "https://www.dcd.uscourts.gov/");

		public static readonly FederalDistrict FloridaMiddle = new FederalDistrict(FloridaMiddleCode, "Middle District of Florida", "Florida, Middle", "https://www.flmd.uscourts.gov/");

		public static readonly FederalDistrict FloridaNorthern = new FederalDistrict(FloridaNorthernCode, "Northern District of Florida", "Florida, Northern", "https://www.flnd.uscourts.gov/");

		public static readonly FederalDistrict FloridaSouthern = new FederalDistrict(FloridaSouthernCode, "Southern District of Florida", "Florida, Southern", "https://www.flsd.uscourts.gov/");

		public static readonly FederalDistrict GeorgiaMiddle = new FederalDistrict(GeorgiaMiddleCode, "Middle District of Georgia", "Georgia, Middle", "https://www.gamd.uscourts.gov/");

		public static readonly FederalDistrict GeorgiaNorthern = new FederalDistrict(GeorgiaNorthernCode, "Northern District of Georgia", "Georgia, Northern", "https://www.gand.uscourts.gov/");

		public static readonly FederalDistrict GeorgiaSouthern = new FederalDistrict(GeorgiaSouthernCode, "Southern District of Georgia", "Georgia, Southern", "https://www.gasd.uscourts.gov/");

		/// <summary>
		/// The full name 'District Court of Guam' loses DISTRICT, COURT and OF under FormatString
		/// and reduces to 'GUAM', the same string as the brief form.
		/// </summary>
		public static readonly FederalDistrict Guam = new FederalDistrict(GuamCode, "District Court of Guam", "Guam", "https://www.gud.uscourts.gov/");

		public static readonly FederalDistrict Hawaii = new FederalDistrict(HawaiiCode, "District of Hawaii", "Hawaii", "https://www.hid.uscourts.gov/");

		public static readonly FederalDistrict Idaho = new FederalDistrict(IdahoCode, "District of Idaho", "Idaho", "https://www.idd.uscourts.gov/");

		public static readonly FederalDistrict IllinoisCentral = new FederalDistrict(IllinoisCentralCode, "Central District of Illinois", "Illinois, Central", "https://www.ilcd.uscourts.gov/");

		public static readonly FederalDistrict IllinoisNorthern = new FederalDistrict(IllinoisNorthernCode, "Northern District of Illinois", "Illinois, Northern", "https://www.ilnd.uscourts.gov/");

		public static readonly FederalDistrict IllinoisSouthern = new FederalDistrict(IllinoisSouthernCode, "Southern District of Illinois", "Illinois, Southern", "https://www.ilsd.uscourts.gov/");

		public static readonly FederalDistrict IndianaNorthern = new FederalDistrict(IndianaNorthernCode, "Northern District of Indiana", "Indiana, Northern", "https://www.innd.uscourts.gov/");

		public static readonly FederalDistrict IndianaSouthern = new FederalDistrict(IndianaSouthernCode, "Southern District of Indiana", "Indiana, Southern", "https://www.insd.uscourts.gov/");

		public static readonly FederalDistrict IowaNorthern = new FederalDistrict(IowaNorthernCode, "Northern District of Iowa", "Iowa, Northern", "https://www.iand.uscourts.gov/");

		public static readonly FederalDistrict IowaSouthern = new FederalDistrict(IowaSouthernCode, "Southern District of Iowa", "Iowa, Southern", "https://www.iasd.uscourts.gov/");

		public static readonly FederalDistrict Kansas = new FederalDistrict(KansasCode, "District of Kansas", "Kansas", "https://www.ksd.uscourts.gov/");

		public static readonly FederalDistrict KentuckyEastern = new FederalDistrict(KentuckyEasternCode, "Eastern District of Kentucky", "Kentucky, Eastern", "https://www.kyed.uscourts.gov/");

		public static readonly FederalDistrict KentuckyWestern = new FederalDistrict(KentuckyWesternCode, "Western District of Kentucky", "Kentucky, Western", "https://www.kywd.uscourts.gov/");

		public static readonly FederalDistrict LouisianaEastern = new FederalDistrict(LouisianaEasternCode, "Eastern District of Louisiana", "Louisiana, Eastern", "https://www.laed.uscourts.gov/");

		public static readonly FederalDistrict LouisianaMiddle = new FederalDistrict(LouisianaMiddleCode, "Middle District of Louisiana", "Louisiana, Middle", "https://www.lamd.uscourts.gov/");

		public static readonly FederalDistrict LouisianaWestern = new FederalDistrict(LouisianaWesternCode, "Western District of Louisiana", "Louisiana, Western", "https://www.lawd.uscourts.gov/");

		public static readonly FederalDistrict Maine = new FederalDistrict(MaineCode, "District of Maine", "Maine", "https://www.med.uscourts.gov/");

		public static readonly FederalDistrict Maryland = new FederalDistrict(MarylandCode, "District of Maryland", "Maryland", "https://www.mdd.uscourts.gov/");

		public static readonly FederalDistrict Massachusetts = new FederalDistrict(MassachusettsCode, "District of Massachusetts", "Massachusetts", "https://www.mad.uscourts.gov/");

		public static readonly FederalDistrict MichiganEastern = new FederalDistrict(MichiganEasternCode, "Eastern District of Michigan", "Michigan, Eastern", "https://www.mied.uscourts.gov/");

		public static readonly FederalDistrict MichiganWestern = new FederalDistrict(MichiganWesternCode, "Western District of Michigan", "Michigan, Western", "https://www.miwd.uscourts.gov/");

		public static readonly FederalDistrict Minnesota = new FederalDistrict(MinnesotaCode, "District of Minnesota", "Minnesota", "https://www.mnd.uscourts.gov/");

		public static readonly FederalDistrict MississippiNorthern = new FederalDistrict(MississippiNorthernCode, "Northern District of Mississippi", "Mississippi, Northern", "https://www.msnd.uscourts.gov/");

		public static readonly FederalDistrict MississippiSouthern = new FederalDistrict(MississippiSouthernCode, "Southern District of Mississippi", "Mississippi, Southern", "https://www.mssd.uscourts.gov/");

		public static readonly FederalDistrict MissouriEastern = new FederalDistrict(MissouriEasternCode, "Eastern District of Missouri", "Missouri, Eastern", "https://www.moed.uscourts.gov/");

		public static readonly FederalDistrict MissouriWestern = new FederalDistrict(MissouriWesternCode, "Western District of Missouri", "Missouri, Western", "https://www.mow.uscourts.gov/");

		public static readonly FederalDistrict Montana = new FederalDistrict(MontanaCode, "District of Montana", "Montana", "https://www.mtd.uscourts.gov/");

		public static readonly FederalDistrict Nebraska = new FederalDistrict(NebraskaCode, "District of Nebraska", "Nebraska", "https://www.ned.uscourts.gov/");

		public static readonly FederalDistrict Nevada = new FederalDistrict(NevadaCode, "District of Nevada", "Nevada", "https://www.nvd.uscourts.gov/");

		public static readonly FederalDistrict NewHampshire = new FederalDistrict(NewHampshireCode, "District of New Hampshire", "New Hampshire", "https://www.nhd.uscourts.gov/");

		public static readonly FederalDistrict NewJersey = new FederalDistrict(NewJerseyCode, "District of New Jersey", "New Jersey", "https://www.njd.uscourts.gov/");

		public static readonly FederalDistrict NewMexico = new FederalDistrict(NewMexicoCode, "District of New Mexico", "New Mexico", "https://www.nmd.uscourts.gov/");

		/// <summary>
		/// All four New York districts share the words NEW and YORK, so only the division word
		/// separates them after sorting, e.g. 'EASTERN NEW YORK' against 'NEW NORTHERN YORK'.
		/// </summary>
		public static readonly FederalDistrict NewYorkEastern = new FederalDistrict(NewYorkEasternCode, "Eastern District of New York", "New York, Eastern", "https://www.nyed.uscourts.gov/");

		public static readonly FederalDistrict NewYorkNorthern = new FederalDistrict(NewYorkNorthernCode, "Northern District of New York", "New York, Northern", "https://www.nynd.uscourts.gov/");

		public static readonly FederalDistrict NewYorkSouthern = new FederalDistrict(NewYorkSouthernCode, "Southern District of New York", "New York, Southern", "https://www.nysd.uscourts.gov/");

		public static readonly FederalDistrict NewYorkWestern = new FederalDistrict(NewYorkWesternCode, "Western District of New York", "New York, Western", "https://www.nywd.uscourts.gov/");

		public static readonly FederalDistrict NorthCarolinaEastern = new FederalDistrict(NorthCarolinaEasternCode, "Eastern District of North Carolina", "North Carolina, Eastern", "https://www.nced.uscourts.gov/");

		public static readonly FederalDistrict NorthCarolinaMiddle = new FederalDistrict(NorthCarolinaMiddleCode, "Middle District of North Carolina", "North Carolina, Middle", "https://www.ncmd.uscourts.gov/");

		public static readonly FederalDistrict NorthCarolinaWestern = new FederalDistrict(NorthCarolinaWesternCode, "Western District of North Carolina", "North Carolina, Western", "https://www.ncwd.uscourts.gov/");

		public static readonly FederalDistrict NorthDakota = new FederalDistrict(NorthDakotaCode, "District of North Dakota", "North Dakota", "https://www.ndd.uscourts.gov/");

		/// <summary>
		/// The brief form normalizes to 'ISLANDS MARIANA NORTHERN'; the full name gives the same
		/// string because DISTRICT, COURT, FOR and THE are all dropped before sorting.
		/// </summary>
		public static readonly FederalDistrict NorthernMarianaIslands = new FederalDistrict(NorthernMarianaIslandsCode, "District Court for the Northern Mariana Islands", "Northern Mariana Islands", "https://www.nmid.uscourts.gov/");

		public static readonly FederalDistrict OhioNorthern = new FederalDistrict(OhioNorthernCode, "Northern District of Ohio", "Ohio, Northern", "https://www.ohnd.uscourts.gov/");

		public static readonly FederalDistrict OhioSouthern = new FederalDistrict(OhioSouthernCode, "Southern District of Ohio", "Ohio, Southern", "https://www.ohsd.uscourts.gov/");

		public static readonly FederalDistrict OklahomaEastern = new FederalDistrict(OklahomaEasternCode, "Eastern District of Oklahoma", "Oklahoma, Eastern", "https://www.oked.uscourts.gov/");

		public static readonly FederalDistrict OklahomaNorthern = new FederalDistrict(OklahomaNorthernCode, "Northern District of Oklahoma", "Oklahoma, Northern", "https://www.oknd.uscourts.gov/");

		public static readonly FederalDistrict OklahomaWestern = new FederalDistrict(OklahomaWesternCode, "Western District of Oklahoma", "Oklahoma, Western", "https://www.okwd.uscourts.gov/");

		public static readonly FederalDistrict Oregon = new FederalDistrict(OregonCode, "District of Oregon", "Oregon", "https://www.ord.uscourts.gov/");

		public static readonly FederalDistrict PennsylvaniaEastern = new FederalDistrict(PennsylvaniaEasternCode, "Eastern District of Pennsylvania", "Pennsylvania, Eastern", "https://www.paed.uscourts.gov/");

		public static readonly FederalDistrict PennsylvaniaMiddle = new FederalDistrict(PennsylvaniaMiddleCode, "Middle District of Pennsylvania", "Pennsylvania, Middle", "https://www.pamd.uscourts.gov/");

		public static readonly FederalDistrict PennsylvaniaWestern = new FederalDistrict(PennsylvaniaWesternCode, "Western District of Pennsylvania", "Pennsylvania, Western", "https://www.pawd.uscourts.gov/");

		public static readonly FederalDistrict PuertoRico = new FederalDistrict(PuertoRicoCode, "District of Puerto Rico", "Puerto Rico", "https://www.prd.uscourts.gov/");

		public static readonly FederalDistrict RhodeIsland = new FederalDistrict(RhodeIslandCode, "District of Rhode Island", "Rhode Island", "https://www.rid.uscourts.gov/");

		public static readonly FederalDistrict SouthCarolina = new FederalDistrict(SouthCarolinaCode, "District of South Carolina", "South Carolina", "https://www.scd.uscourts.gov/");

		public static readonly FederalDistrict SouthDakota = new FederalDistrict(SouthDakotaCode, "District of South Dakota", "South Dakota", "https://www.sdd.uscourts.gov/");

		public static readonly FederalDistrict TennesseeEastern = new FederalDistrict(TennesseeEasternCode, "Eastern District of Tennessee", "Tennessee, Eastern", "https://www.tned.uscourts.gov/");

		public static readonly FederalDistrict TennesseeMiddle = new FederalDistrict(TennesseeMiddleCode, "Middle District of Tennessee", "Tennessee, Middle", "https://www.tnmd.uscourts.gov/");

		public static readonly FederalDistrict TennesseeWestern = new FederalDistrict(TennesseeWesternCode, "Western District of Tennessee", "Tennessee, Western", "https://www.tnwd.uscourts.gov/");

		public static readonly FederalDistrict TexasEastern = new FederalDistrict(TexasEasternCode, "Eastern District of Texas", "Texas, Eastern", "https://www.txed.uscourts.gov/");

		public static readonly FederalDistrict TexasNorthern = new FederalDistrict(TexasNorthernCode, "Northern District of Texas", "Texas, Northern", "https://www.txnd.uscourts.gov/");

		public static readonly FederalDistrict TexasSouthern = new FederalDistrict(TexasSouthernCode, "Southern District of Texas", "Texas, Southern", "https://www.txs.uscourts.gov/");

		public static readonly FederalDistrict TexasWestern = new FederalDistrict(TexasWesternCode, "Western District of Texas", "Texas, Western", "https://www.txwd.uscourts.gov/");

		public static readonly FederalDistrict Utah = new FederalDistrict(UtahCode, "District of Utah", "Utah", "https://www.utd.uscourts.gov/");

		public static readonly FederalDistrict Vermont = new FederalDistrict(VermontCode, "District of Vermont", "Vermont", "https://www.vtd.uscourts.gov/");

		/// <summary>
		/// Normalizes to 'ISLANDS VIRGIN'; an input of 'Eastern District of Virginia' normalizes to
		/// 'EASTERN VIRGINIA' and matches VirginiaEastern with 100, not this entry.
		/// </summary>
		public static readonly FederalDistrict VirginIslands = new FederalDistrict(VirginIslandsCode, "District Court of the Virgin Islands", "Virgin Islands", "https://www.vid.uscourts.gov/");

		public static readonly FederalDistrict VirginiaEastern = new FederalDistrict(VirginiaEasternCode, "Eastern District of Virginia", "Virginia, Eastern", "https://www.vaed.uscourts.gov/");

		public static readonly FederalDistrict VirginiaWestern = new FederalDistrict(VirginiaWesternCode, "Western District of Virginia", "Virginia, Western", "https://www.vawd.uscourts.gov/");

		public static readonly FederalDistrict WashingtonEastern = new FederalDistrict(WashingtonEasternCode, "Eastern District of Washington", "Washington, Eastern", "https://www.waed.uscourts.gov/");

		public static readonly FederalDistrict WashingtonWestern = new FederalDistrict(WashingtonWesternCode, "Western District of Washington", "Washington, Western", "https://www.wawd.uscourts.gov/");

		public static readonly FederalDistrict WestVirginiaNorthern = new FederalDistrict(WestVirginiaNorthernCode, "Northern District of West Virginia", "West Virginia, Northern", "https://www.wvnd.uscourts.gov/");

		public static readonly FederalDistrict WestVirginiaSouthern = new FederalDistrict(WestVirginiaSouthernCode, "Southern District of West Virginia", "West Virginia, Southern", "https://www.wvsd.uscourts.gov/");

		public static readonly FederalDistrict WisconsinEastern = new FederalDistrict(WisconsinEasternCode, "Eastern District of Wisconsin", "Wisconsin, Eastern", "https://www.wied.uscourts.gov/");

		public static readonly FederalDistrict WisconsinWestern = new FederalDistrict(WisconsinWesternCode, "Western District of Wisconsin", "Wisconsin, Western", "https://www.wiwd.uscourts.gov/");

		public static readonly FederalDistrict Wyoming = new FederalDistrict(WyomingCode, "District of Wyoming", "Wyoming", "https://www.wyd.uscourts.gov/");



		/// <summary>
		/// Lazy iterator over all 94 static districts; each enumeration yields the same instances
		/// in the same order. FuzzyMatchName scans only this sequence, and its stable sort makes
		/// this order the tie-breaker when two districts reach the same top score.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<FederalDistrict> GetEnumerable()
		{
			// Order matters only for ties in FuzzyMatchName: an earlier entry wins over a later
			// one with an equal score.
			yield return AlabamaMiddle;
			yield return AlabamaNorthern;
			yield return AlabamaSouthern;
			yield return Alaska;
			yield return Arizona;
			yield return ArkansasEastern;
			yield return ArkansasWestern;
			yield return CaliforniaCentral;
			yield return CaliforniaEastern;
			yield return CaliforniaNorthern;
			yield return CaliforniaSouthern;
			yield return Colorado;
			yield return Connecticut;
			yield return Delaware;
			yield return DistrictOfColumbia;
			yield return FloridaMiddle;
			yield return FloridaNorthern;
			yield return FloridaSouthern;
			yield return GeorgiaMiddle;
			yield return GeorgiaNorthern;
			yield return GeorgiaSouthern;
			yield return Guam;
			yield return Hawaii;
			yield return Idaho;
			yield return IllinoisCentral;
			yield return IllinoisNorthern;
			yield return IllinoisSouthern;
			yield return IndianaNorthern;
			yield return IndianaSouthern;
			yield return IowaNorthern;
			yield return IowaSouthern;
			yield return Kansas;
			yield return KentuckyEastern;
			yield return KentuckyWestern;
			yield return LouisianaEastern;
			yield return LouisianaMiddle;
			yield return LouisianaWestern;
			yield return Maine;
			yield return Maryland;
			yield return Massachusetts;
			yield return MichiganEastern;
			yield return MichiganWestern;
			yield return Minnesota;
			yield return MississippiNorthern;
			yield return MississippiSouthern;
			yield return MissouriEastern;
			yield return MissouriWestern;
			yield return Montana;
			yield return Nebraska;
			yield return Nevada;
			yield return NewHampshire;
			yield return NewJersey;
			yield return NewMexico;
			yield return NewYorkEastern;
			yield return NewYorkNorthern;
			yield return NewYorkSouthern;
			yield return NewYorkWestern;
			yield return NorthCarolinaEastern;
			yield return NorthCarolinaMiddle;
			yield return NorthCarolinaWestern;
			yield return NorthDakota;
			yield return NorthernMarianaIslands;
			yield return OhioNorthern;
			yield return OhioSouthern;
			yield return OklahomaEastern;
			yield return OklahomaNorthern;
			yield return OklahomaWestern;
			yield return Oregon;
			yield return PennsylvaniaEastern;
			yield return PennsylvaniaMiddle;
			yield return PennsylvaniaWestern;
			yield return PuertoRico;
			yield return RhodeIsland;
			yield return SouthCarolina;
			yield return SouthDakota;
			yield return TennesseeEastern;
			yield return TennesseeMiddle;
			yield return TennesseeWestern;
			yield return TexasEastern;
			yield return TexasNorthern;
			yield return TexasSouthern;
			yield return TexasWestern;
			yield return Utah;
			yield return Vermont;
			yield return VirginIslands;
			yield return VirginiaEastern;
			yield return VirginiaWestern;
			yield return WashingtonEastern;
			yield return WashingtonWestern;
			yield return WestVirginiaNorthern;
			yield return WestVirginiaSouthern;
			yield return WisconsinEastern;
			yield return WisconsinWestern;
			// A new district needs four matching edits: a code constant, a switch arm, a static
			// field, and a yield here; without the yield it can be found by code but never by
			// name.
			yield return Wyoming;
		}
	}

}
