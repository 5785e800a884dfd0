/*
 * Declares a COM-imported column collection, matched to its COM type by the GUID, that adds an
 * Append call to the _Collection members.
 */
namespace ADOX
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, DefaultMember("Item"), Guid("0000061D-0000-0010-8000-00AA006D2EA4"), TypeIdentifier]
    public interface Columns : _Collection
    {
        /// <summary>
        /// Item is marshalled as a VARIANT; omitted arguments pass a wide variable-length string
        /// type and size zero.
        /// </summary>
        [DispId(0x60030001), MethodImpl(MethodImplOptions.InternalCall)]
        void Append([MarshalAs(UnmanagedType.Struct), In] object Item, [In] DataTypeEnum Type = DataTypeEnum.adVarWChar, [In] int DefinedSize = 0);
    }
}
