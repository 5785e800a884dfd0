using Microsoft.Win32;
using TubeProUI.Encryption;

namespace RENREDOR.Classes.Objects.Static
{
    /// <summary>
    /// The program's settings in the current user's registry (HKEY_CURRENT_USER\Software\TubePro).
    /// A key given as a full path ("HKEY_CURRENT_USER\...") is used as it stands; any other key is
    /// a subkey of the program's key. Missing values read as "".
    /// </summary>
    public static class RegistryFunctions
    {
        private const string AppKey = "HKEY_CURRENT_USER\\Software\\TubePro";

        private static string FullKey(string key)
        {
            return key.StartsWith("HKEY_") ? key : AppKey + "\\" + key;
        }

        public static void SetValue(string name, string value)
        {
            Registry.SetValue(AppKey, name, value ?? "");
        }

        public static void SetValue(string key, string name, string value)
        {
            Registry.SetValue(FullKey(key), name, value ?? "");
        }

        public static string GetValue(string name)
        {
            return (Registry.GetValue(AppKey, name, "") ?? "").ToString();
        }

        public static string GetValue(string key, string name)
        {
            return (Registry.GetValue(FullKey(key), name, "") ?? "").ToString();
        }

        /// <summary>
        /// Stores the value encrypted with the program's own Encrypt class.
        /// </summary>
        public static void SetEncryptedValue(string name, string value)
        {
            SetValue(name, Encrypt.SimpleEncrypt(value ?? ""));
        }

        /// <summary>
        /// The value stored by SetEncryptedValue; "" when none is stored.
        /// </summary>
        public static string GetDecryptedValue(string name)
        {
            string stored = GetValue(name);
            return stored == "" ? "" : Encrypt.SimpleDecrypt(stored);
        }
    }
}
