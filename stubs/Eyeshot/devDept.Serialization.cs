// Stand-in for devDept Eyeshot (devDept.Serialization): what the file reader and writer store, and the serializer they use.
using System;

namespace devDept.Serialization
{
    public enum contentType
    {
        Geometry,
        Tessellation,
        GeometryAndTessellation
    }

    public enum serializationType
    {
        Normal,
        Compressed
    }

    /// <summary>Writes and reads the entities of a scene; a program derives from it to add its own data.</summary>
    public class FileSerializer
    {
    }
}
