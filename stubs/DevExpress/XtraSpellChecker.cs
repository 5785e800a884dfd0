// Stand-in for DevExpress DevExpress.XtraSpellChecker (the spell checker: dictionaries are kept, no word is ever flagged).
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraSpellChecker
{
    public enum SpellCheckMode { OnDemand, AsYouType }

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
        public object ParentContainer { get; set; }

        public void Check(Control _control)
        {
        }
    }
}
