/*
 * Exposes a project, section and defect-map interface whose members ignore every argument and keep
 * no state, so calls can come in any order and loading, assigning or resetting changes no later
 * result.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TubeProUI.Integration
{
    /// <summary>
    /// Every member has a fixed result: the bool methods always return true, SectionList is always
    /// a new empty list, and the image methods always return null.
    /// </summary>
    public class MultiView
    {
        /// <summary>
        /// fileName is never read, so a null or empty path still yields true.
        /// </summary>
        public bool LoadProject(string fileName)
        {
            return true;
        }


        public bool SaveProject(string fileName)
        {
            return true;

        }

        /// <summary>
        /// Each get builds a fresh list, so items a caller adds never appear in the next read.
        /// </summary>
        public List<string> SectionList
        {
            get
            {
                return new List<string>();
            }
        }

        public bool AssignDefectData(string section, string dataFile)
        {
            return true;
        }

        /// <summary>
        /// RowIndex and ColumnIndex are not range-checked; -1 and -1 still return true.
        /// </summary>
        public bool AssignDefectData(string section, string dataString, int RowIndex, int ColumnIndex)
        {
            return true;
        }

        public bool ResetDefectData(string section)
        {
            return true;
        }

        public bool ResetDefectData(string section, int RowIndex, int ColumnIndex)
        {
            return true;
        }

        /// <summary>
        /// No form is created here, so ShowUI and HideUI may be called repeatedly.
        /// </summary>
        public bool ShowUI()
        {
            return true;
        }

        public bool HideUI()
        {
            return true;
        }

        /// <summary>
        /// imageSize is unchecked; a zero Size also returns null.
        /// </summary>
        public Image GetEmptyMap(Size imageSize)
        {
            return null;
        }

        public Image GetEmptyMap(Size imageSize, string sectionName)
        {
            return null;
        }

        public Image GetDefectMap(Size imageSize)
        {
            return null;
        }

        public Image GetDefectMap(Size imageSize, string sectionName)
        {
            return null;
        }

        public Image GetDefectMap(Size imageSize, string sectionName, int RowIndex, int ColumnIndex)
        {
            return null;
        }

        public Image GetDefectSymbol(Size imageSize, string dataString)
        {
            return null;
        }
    }
}
