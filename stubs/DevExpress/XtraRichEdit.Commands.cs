// Stand-in for DevExpress DevExpress.XtraRichEdit.Commands (rich edit dialogs: page setup edits the first section's page; the symbol form inserts nothing).
using System.Windows.Forms;
using DevExpress.Utils.Commands;

namespace DevExpress.XtraRichEdit.Commands
{
    public class ShowPagePaperSetupFormCommand : Command
    {
        private readonly RichEditControl m_Control;

        public ShowPagePaperSetupFormCommand(RichEditControl _control)
        {
            m_Control = _control;
        }

        public override void Execute()
        {
            var page = m_Control.Document.Sections[0].Page;
            using (var dialog = new PageSetupDialog { PageSettings = new System.Drawing.Printing.PageSettings { Landscape = page.Landscape } })
                if (dialog.ShowDialog() == DialogResult.OK)
                    page.Landscape = dialog.PageSettings.Landscape;
        }
    }

    public class ShowSymbolFormCommand : Command
    {
        public ShowSymbolFormCommand(RichEditControl _control)
        {
        }

        /// <summary>
        /// This does nothing, unlike DevExpress, where the command opens the symbol dialog to
        /// insert a character.
        /// </summary>
        public override void Execute()
        {
        }
    }
}
