// Stand-in for DevExpress DevExpress.XtraSpellChecker (the spell checker: dictionaries are kept, no word is ever flagged).
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraSpellChecker
{
    public enum SpellCheckMode { OnDemand, AsYouType }

    public enum SpellingFormType { Word, Outlook, Regular }

    public class CheckAsYouTypeOptions
    {
        public int SuggestionCount { get; set; } = 5;
    }

    public class SpellCheckerDictionaryBase
    {
        public string DictionaryPath { get; set; }
        public CultureInfo Culture { get; set; }
    }

    public class SpellCheckerOpenOfficeDictionary : SpellCheckerDictionaryBase
    {
        public string GrammarPath { get; set; }
    }

    public class SpellCheckerCustomDictionary : SpellCheckerDictionaryBase
    {
        public string AlphabetPath { get; set; }
    }

    public class SpellChecker : Component
    {
        public SpellChecker()
        {
        }

        public SpellChecker(IContainer _container)
        {
            _container?.Add(this);
        }

        public List<SpellCheckerDictionaryBase> Dictionaries { get; } = new List<SpellCheckerDictionaryBase>();
        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
        public SpellCheckMode SpellCheckMode { get; set; }
        public SpellingFormType SpellingFormType { get; set; }
        public CheckAsYouTypeOptions CheckAsYouTypeOptions { get; } = new CheckAsYouTypeOptions();

        /// <summary>
        /// Does nothing in this stub, so no word is ever flagged, unlike DevExpress, which checks
        /// the control's text and shows the spelling form for errors.
        /// </summary>
        public void Check(Control _control)
        {
        }
    }
}
