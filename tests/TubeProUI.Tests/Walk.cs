using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace TubeProUI.Tests
{
    /// <summary>
    /// The main window used as a user does: a menu command picked, each dialog answered once it
    /// is shown, and a form's own control read.
    /// </summary>
    internal static class Walk
    {
        /// <summary>
        /// Runs answer on the first shown form that which picks, once.
        /// </summary>
        public static void whenShown(Func<Form, bool> which, Action<Form> answer)
        {
            EventHandler h = null;
            h = (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Visible && which(x));
                if (f == null) return;
                Application.Idle -= h;
                answer(f);
            };
            Application.Idle += h;
        }

        /// <summary>
        /// Answers a file dialog with a file as a user types it. The dialog may start in a folder
        /// that no longer exists (Mono's dialog then stops Open with a message box), so the test's
        /// own folder is opened first.
        /// </summary>
        public static void pickFile(Form dialog, string file)
        {
            ComboBox name = dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            Button open = dialog.Controls.OfType<Button>().First(b => b.Text == "Open");
            foreach (string path in new[] { AppDomain.CurrentDomain.BaseDirectory, file })
            {
                name.Text = path;
                open.PerformClick();
            }
        }

        public static T field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// The main window on a new project whose map holds one section of 3 rows of 4 tubes.
        /// </summary>
        public static frmMain mainWithGrid()
        {
            frmMain main = new frmMain();
            Globals.Project.ShapeLayout.AddTubeArea(new devDept.Geometry.Point3D(0, 0, 0), 3, 4, 1.0, 0.1, "Section 1", 1.5, 0, 1.5, 1.5, false, new GUI.Elements.Symbol(), 1.0);
            main.ApplyShapeLayout();
            return main;
        }

        public static void menu(frmMain main, string top, string item)
        {
            ToolStripMenuItem m = main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(x => x.Text == top);
            m.DropDownItems.OfType<ToolStripItem>().First(x => x.Text == item).PerformClick();
        }

        /// <summary>
        /// Picks a command of a form's ribbon (the stand-in's menu strip, a menu per page).
        /// </summary>
        public static void ribbon(Form f, string item)
        {
            f.Controls.OfType<MenuStrip>().Single().Items.OfType<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.OfType<ToolStripItem>()).First(i => i.Text == item).PerformClick();
        }
    }
}
