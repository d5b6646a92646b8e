/*
 * Looks up localized strings from XML language files. Localization is a lazily created singleton
 * that loads each language once through XMLLoader from Defs/Lang/ plus the language ID, caches it,
 * and tracks a current language and dictionary. Get strips square brackets from a word ID, then
 * tries the current dictionary, then the Default dictionary of the same language, and finally
 * returns the cleaned ID itself. Each loaded language must have Initialize called to fill its ID
 * index; LoadLang does that, and the language in turn initializes its dictionaries.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace SyderRetro
{
	public class Localization
	{
		public const string DEFAULT_LANG_ID="en_EN";
		public const string DEFAULT_DICTIONARY_ID="Default";
		private static Localization _instance;
		private XMLLoader xmlLoader = new XMLLoader ();

		/// <summary>
		/// Every new instance loads it_IT up front, while the current language stays en_EN until
		/// SetLang or Initialize is called.
		/// </summary>
		public Localization(){
			LoadLang("it_IT");//load it_IT for testing..
		}

		public static Localization Self{
			get{
				if (_instance == null) {
					_instance = new Localization ();
				}
				return _instance;	
			}
		}

		private Dictionary<string, SyderRetroLang> _langs = new Dictionary<string, SyderRetroLang> ();
		private void LoadLang(string langID){
			// A cached language is never reloaded, so each file is read at most once per instance.
			if (!_langs.ContainsKey (langID)) {
				SyderRetroLang lang = xmlLoader.Load<SyderRetroLang> ("Defs/Lang/" + langID);
				lang.Initialize ();
				_langs [langID] = lang;
			}
		}

		private string _currentLangID = DEFAULT_LANG_ID;
		private string _currentDictionaryID = DEFAULT_DICTIONARY_ID;

		public void Initialize(string langID, string dictionaryID){
			SetLang (langID);
			SetDictionary (dictionaryID);
		}

		public void SetLang(string langID){
			LoadLang (langID);
			_currentLangID = langID;
		}

		public void SetDictionary(string dictionaryID){
			_currentDictionaryID = dictionaryID;
		}

		public string Get(string wordID){
			if (wordID == null)
				return string.Empty;

			// Example: "[Score]" becomes "Score", which is also what comes back when no dictionary
			// has that word.
			wordID = wordID.Replace ("[", string.Empty).Replace ("]", string.Empty);

			SyderRetroLangWord word = GetWord (_currentLangID, _currentDictionaryID, wordID);

			if (word == null) {
				word = GetWord (_currentLangID, DEFAULT_DICTIONARY_ID, wordID);
			}
			// The Default dictionary is checked only in the current language; no other language is
			// tried.
			if (word == null) {
				return wordID;
			}
			return word.Value;
		}

		private SyderRetroLang GetLang(string langID){
			LoadLang (langID);
			return _langs [langID];
		}

		private SyderRetroLangDictionary GetDictionary(string langID, string dictionaryID){
			// An unknown dictionary ID gives null, so Get goes on to its fallback.
			return GetLang (langID).GetDictionary (dictionaryID);
		}


		private SyderRetroLangWord GetWord(string langID, string dictionaryID, string wordID){
			SyderRetroLangDictionary dictionary = GetDictionary(langID, dictionaryID);
			return dictionary == null ? null : dictionary.GetWord (wordID);
		}


	}

	[XmlType("SyderRetroLang")]
	public class SyderRetroLang{
		[XmlAttribute("ID")]
		public string ID;

		[XmlArray("Dictionaries"),XmlArrayItem("Dictionary")]
		public SyderRetroLangDictionary[] dictionariesArray;

		[XmlIgnore]
		private Dictionary<string, SyderRetroLangDictionary> byID = new Dictionary<string, SyderRetroLangDictionary> ();

		public void Initialize(){
			if (dictionariesArray == null) {
				return;
			}
			foreach (SyderRetroLangDictionary dictionary in dictionariesArray) {
				// A later dictionary with the same ID replaces an earlier one in the index, and
				// the same holds for words below.
				byID [dictionary.ID] = dictionary;
				dictionary.Initialize ();
			}
		}

		public SyderRetroLangDictionary GetDictionary(string dictionaryID){
			if (!byID.ContainsKey (dictionaryID)) {
				return null;
			}
			return byID [dictionaryID];
		}
	}

	[XmlType("Dictionary")]
	public class SyderRetroLangDictionary{
		[XmlAttribute("ID")]
		public string ID;
		[XmlAttribute("Extends")]
		public string Extends;

		[XmlArray("Words"),XmlArrayItem("Word")]
		public SyderRetroLangWord[] wordsArray;

		[XmlIgnore]
		private Dictionary<string, SyderRetroLangWord> byID = new Dictionary<string, SyderRetroLangWord> ();

		public void Initialize(){
			if(wordsArray==null){
				return;
			}
			foreach (SyderRetroLangWord word in wordsArray) {
				byID [word.ID] = word;
			}
		}

		public SyderRetroLangWord GetWord(string wordID){
			if (!byID.ContainsKey (wordID)) {
				return null;
			}
			return byID [wordID];
		}
	}
	[XmlType("Word")]
	public class SyderRetroLangWord{
		[XmlAttribute("ID")]
		public string ID;

		[XmlText]
		public string Value;
	}
}
