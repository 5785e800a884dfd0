// Stand-in for DevExpress DevExpress.XtraSpellChecker.Native (which controller checks which control kind).
using System;
using System.Collections.Generic;

namespace DevExpress.XtraSpellChecker.Native
{
    /// <summary>
    /// Only stores the pair, and nothing in this stub reads it, unlike DevExpress, where the
    /// registered controller is used when checking that control type.
    /// </summary>
    public class SpellCheckTextControllersManager
    {
        private readonly Dictionary<Type, Type> m_Controllers = new Dictionary<Type, Type>();

        public static SpellCheckTextControllersManager Default { get; } = new SpellCheckTextControllersManager();

        public void RegisterClass(Type _controlType, Type _controllerType)
        {
            m_Controllers[_controlType] = _controllerType;
        }
    }
}
