/*
 * Shows a flags enum as a drop-down with one check box per enum name. After the drop-down closes,
 * it ORs the checked names into a new value of the same enum type.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace WELRONEX.MetaDraw
{
    /// <summary>Edits a flags enum in the property grid as a drop-down list of check boxes.</summary>
    public class EnumFlagsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = provider?.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            // Without the editor service or a value, the value comes back unchanged.
            if (service == null || value == null)
            {
                return value;
            }
            var type = value.GetType();
            long current = Convert.ToInt64(value);
            var list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None };
            foreach (var name in Enum.GetNames(type))
            {
                long flag = Convert.ToInt64(Enum.Parse(type, name));
                // A zero-valued name is never ticked. Other names are ticked only when all their
                // bits are set, so a current value of 5 ticks 1 and 4.
                list.Items.Add(name, flag != 0 && (current & flag) == flag);
            }
            service.DropDownControl(list);
            // Unchecking everything gives zero, and a checked combined name adds all of its bits.
            long result = 0;
            foreach (string name in list.CheckedItems)
            {
                result |= Convert.ToInt64(Enum.Parse(type, name));
            }
            return Enum.ToObject(type, result);
        }
    }
}
