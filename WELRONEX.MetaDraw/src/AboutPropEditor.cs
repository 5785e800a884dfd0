/*
 * Gives the About property a modal "..." button. Its edit assigns 0 to About on the edited
 * MetaDraw, which runs that setter, and returns the value unchanged.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace WELRONEX.MetaDraw
{
    /// <summary>The property grid's "..." button on About: assigning About shows the about box.</summary>
    public class AboutPropEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
        {
            // If the context is null or the instance is not a MetaDraw, nothing is assigned.
            var md = context?.Instance as MetaDraw;
            if (md != null)
            {
                md.About = 0;
            }
            return value;
        }
    }
}
