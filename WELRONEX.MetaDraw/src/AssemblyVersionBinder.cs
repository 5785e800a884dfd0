/*
 * Resolves serialized types by type name alone through Type.GetType, ignoring the recorded
 * assembly name, so assembly versions play no part in binding.
 */
using System;
using System.Runtime.Serialization;

namespace WELRONEX.MetaDraw
{
    class AssemblyVersionBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            return Type.GetType(typeName);
        }
    }
}
