using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using DevExpress.XtraSpellChecker;
using RENREDOR.Forms.Editors;
using WELRONEX.MetaDraw;

// _shapeMd is the MetaDraw object that the shapes will be added to as 
// a temporary object just to extract the polyline data points

namespace TubeProUI
{
    /// <summary>
    /// Process-wide state shared across forms. The static fields are not synchronized, so they
    /// should be used from the UI thread.
    /// </summary>
    public static class Globals
    {
        public static bool SettingUpProjectTempalte = false;

        // these two are variables used to mark where
        // we are in terms of the document page 
        public static int CURRENT_PAGE = 0;
        public static int CURRENT_PAGECOUNT = 0;

        public static bool EXPORTING_TO_PDF = false;

        public static bool DRAG_DROP_IN_PROGRESS = false;

        private static TubeProUI.Project _project = null;
        private static WELRONEX.MetaDraw.MetaDraw _shapeMd;

        internal static string NumberDecimalSeparator;

        public static frmDataSourceEditorMT DataSourceEditor = new frmDataSourceEditorMT();
        public static DevExpress.XtraSpellChecker.SpellChecker SpellCheck = new SpellChecker();

        internal static string OverlayMessage = "Please wait...";




        public static Project Project
        {
            get { return _project; }
            set { _project = value; }
        }

        // ShapeMd is used by the ProperiesPopupForm when Shapes are changed. This is the object used as temporary holding 
        // of the various Shape types. This is done so we can access the points and make an polyline object to add to a sheet 
        public static MetaDraw ShapeMd()
        {
            // Created lazily and then reused. Later calls only clear Picture, so whatever was set
            // up on the first call carries over.
            if (_shapeMd == null)
            {
                _shapeMd = new MetaDraw();
                // The control and its graphics are forced into existence so the object can be
                // drawn into without ever being placed on a form.
                _shapeMd.CreateControl();
                _shapeMd.CreateGraphics();

                // PicWidth is set to 0 here and then to 1000 below. The final value is 1000.
                _shapeMd.PicWidth = 0;
                _shapeMd.OrigHeight = 1000;
                _shapeMd.OrigWidth = 1000;
                _shapeMd.PicHeight = 1000;
                _shapeMd.PicWidth = 1000;
                _shapeMd.PicXSize = 1000;
                _shapeMd.PicYSize = 1000;
                _shapeMd.LineWidth = 1;
                _shapeMd.TextStyle = TextStyle.mdBound;
                // Adds a 1000 by 1000 text object that spans the whole 1000-unit picture.
                _shapeMd.AddObject(ObjectTypes.mdText, 0, 0, 1000, 1000);
                _shapeMd.FillStyle = FillStyle.mdFSTransparent;
                _shapeMd.FillColor = Color.White;
                _shapeMd.LineStyle = LineStyle.mdLSTolLine;
                // Selects the settings for new objects as current, so the text settings that follow
                // apply to the objects added after them.
                _shapeMd.Current = ObjHandle.CurrAttr;
                _shapeMd.TextStyle = TextStyle.mdTransparent;
                _shapeMd.TextHAlign = TextHAlign.mdALeft;
                _shapeMd.TextVAlign = TextVAlign.mdVBottom;
            }
            else
            {
                _shapeMd.Picture = null;
            }

            return _shapeMd;
        }

        public static string APP_SETTINGS_PATH
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"MELREMEX.T6\Settings\");

                // File.Exists is false for a folder, so this always runs. CreateDirectory does
                // nothing if the folder already exists, so the call is harmless. Each read of this
                // property touches the file system.
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public static string LOCAL_DMS_FOLDER
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"MELREMEX.T6\DMS\");

                // Same as above: this runs on every read and has no effect when the folder already
                // exists.
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }

        public static void LoadTextStyles(ref DevExpress.XtraRichEdit.RichEditControl re)
        {
        }

        public static void LoadDictionaries(ref SpellChecker spellChecker1, string language)
        {
            try
            {

                // Registers the RichEditControl spell-check controller so that as-you-type
                // checking can attach to rich edit controls.
                DevExpress.XtraSpellChecker.Native.SpellCheckTextControllersManager.Default.RegisterClass(typeof(RichEditControl), typeof(DevExpress.XtraRichEdit.SpellChecker.RichEditSpellCheckController));
                spellChecker1.SpellCheckMode = SpellCheckMode.AsYouType;
                string appFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), @"MELREMEX.T6");

                // Only the language prefix is matched, so "en-GB" loads the US English dictionary.
                // Any language other than en, de or fr gets no dictionary. Each call adds to the
                // collection, so calling this twice for the same checker adds duplicates.
                if (language.StartsWith("en"))
                {
                    // Add standard, open-source dictionary
                    DevExpress.XtraSpellChecker.SpellCheckerOpenOfficeDictionary primaryDictionary = new DevExpress.XtraSpellChecker.SpellCheckerOpenOfficeDictionary();

                    // Specify "*.dic" file in the dictionary
                    primaryDictionary.DictionaryPath = Path.Combine(appFolder + @"\Dictionaries\en_US\en_US.dic");

                    // Specify "*.aff" file in the grammar
                    primaryDictionary.GrammarPath = Path.Combine(appFolder + @"\Dictionaries\en_US\en_US.aff");

                    // Specify a culture
                    primaryDictionary.Culture = new CultureInfo("en-US");

                    // Add the dictionary to the collection
                    spellChecker1.Dictionaries.Add(primaryDictionary);
                }
                else if (language.StartsWith("de"))
                {
                    // Add standard, open-source dictionary
                    DevExpress.XtraSpellChecker.SpellCheckerOpenOfficeDictionary primaryDictionary = new DevExpress.XtraSpellChecker.SpellCheckerOpenOfficeDictionary();

                    // Specify "*.dic" file in the dictionary
                    primaryDictionary.DictionaryPath = Path.Combine(appFolder + @"\Dictionaries\de_DE\de_DE.dic");

                    // Specify "*.aff" file in the grammar
                    primaryDictionary.GrammarPath = Path.Combine(appFolder + @"\Dictionaries\de_DE\de_DE.aff");

                    // Specify a culture
                    primaryDictionary.Culture = new CultureInfo("de-DE");

                    // Add the dictionary to the collection
                    spellChecker1.Dictionaries.Add(primaryDictionary);
                }
                else if (language.StartsWith("fr"))
                {
                    // Add standard, open-source dictionary
                    DevExpress.XtraSpellChecker.SpellCheckerOpenOfficeDictionary primaryDictionary = new DevExpress.XtraSpellChecker.SpellCheckerOpenOfficeDictionary();

                    // Specify "*.dic" file in the dictionary
                    primaryDictionary.DictionaryPath = Path.Combine(appFolder + @"\Dictionaries\fr_FR\fr-classique.dic");

                    // Specify "*.aff" file in the grammar
                    primaryDictionary.GrammarPath = Path.Combine(appFolder + @"\Dictionaries\fr_FR\fr-classique.aff");

                    // Specify a culture
                    primaryDictionary.Culture = new CultureInfo("fr-CA");

                    // Add the dictionary to the collection
                    spellChecker1.Dictionaries.Add(primaryDictionary);


                }

                // The custom English dictionary is added after the primary one. It is the file
                // that words added by the user are written to.
                if (language.StartsWith("en"))
                {
                    // Add custom English dictionary
                    DevExpress.XtraSpellChecker.SpellCheckerCustomDictionary customDictionary = new DevExpress.XtraSpellChecker.SpellCheckerCustomDictionary();

                    // Specify "*.txt" file defined alphabet
                    customDictionary.AlphabetPath = Path.Combine(appFolder, @"Dictionaries\EnglishAlphabet.txt");

                    // Specify standard English dictionary, in which all the missing words will be added.
                    customDictionary.DictionaryPath = Path.Combine(appFolder, @"Dictionaries\CustomEnglish.dic");

                    // Specify a culture (invariant)
                    customDictionary.Culture = CultureInfo.InvariantCulture;

                    // Add the dictionary to the collection
                    spellChecker1.Dictionaries.Add(customDictionary);
                }

                // The checker's culture matches the culture of the primary dictionary loaded above,
                // or the current culture when no primary dictionary was loaded.
                spellChecker1.Culture = language.StartsWith("en") ? new CultureInfo("en-US")
                    : language.StartsWith("de") ? new CultureInfo("de-DE")
                    : language.StartsWith("fr") ? new CultureInfo("fr-CA")
                    : System.Globalization.CultureInfo.CurrentCulture;
                spellChecker1.CheckAsYouTypeOptions.SuggestionCount = 3;
                spellChecker1.SpellingFormType = SpellingFormType.Regular;
            }
            catch (Exception)
            {
            }

        }
    }
}
