// Stand-in for DevExpress DevExpress.XtraPrintingLinks (a link made of other links, run in order).
using System.Collections.Generic;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPrintingLinks
{
    public class CompositeLink : LinkBase
    {
        public CompositeLink()
        {
        }

        public CompositeLink(PrintingSystemBase _ps)
        {
            PrintingSystem = _ps;
        }

        public List<LinkBase> Links { get; } = new List<LinkBase>();

        public override void CreateDocument()
        {
            if (PrintingSystem == null)
                PrintingSystem = new PrintingSystem();
            foreach (LinkBase link in Links)
                link.CreateDocument(PrintingSystem);
            base.CreateDocument();
        }
    }
}
