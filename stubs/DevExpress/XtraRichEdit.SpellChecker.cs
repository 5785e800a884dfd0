// Stand-in for DevExpress DevExpress.XtraRichEdit.SpellChecker (the rich edit control's spell check controller kind).
namespace DevExpress.XtraRichEdit.SpellChecker
{
    public class RichEditSpellCheckController
    {
    }
}
