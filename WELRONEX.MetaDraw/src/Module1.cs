/*
 * Wraps the engine functions of global::Module1 for the control. Each wrapper passes its arguments
 * straight through, casting an ObjHandle to int on the way in and an int result back to ObjHandle
 * on the way out. Callers in this namespace therefore work with typed handles while the base
 * functions keep plain ints.
 */
namespace WELRONEX.MetaDraw
{
    /// <summary>
    /// The engine's functions (global Module1 of the engine stand-in) as the control calls them:
    /// the ones that take or give an object handle do so as ObjHandle.
    /// </summary>
    internal unsafe class Module1 : global::Module1
    {
        /// <summary>
        /// Marked new because the base has a function with the same name and parameters that
        /// returns int. The same holds for za, aeo and aek, which differ from the base only in
        /// return type, so they hide it rather than overload it.
        /// </summary>
        public static new ObjHandle za(TMetaDraw* p)
        {
            return (ObjHandle)global::Module1.za(p);
        }

        public static void agm(TMetaDraw* p, ObjHandle h)
        {
            global::Module1.agm(p, (int)h);
        }

        public static int afk(TMetaDraw* p, ObjHandle h)
        {
            return global::Module1.afk(p, (int)h);
        }

        public static void acu(TMetaDraw* p, ObjHandle h)
        {
            global::Module1.acu(p, (int)h);
        }

        public static int acb(TMetaDraw* p, ObjHandle h, short options)
        {
            return global::Module1.acb(p, (int)h, options);
        }

        public static void acl(TMetaDraw* p, ObjHandle src, ObjHandle dst, int type)
        {
            global::Module1.acl(p, (int)src, (int)dst, type);
        }

        public static new ObjHandle aeo(TMetaDraw* p, int idx)
        {
            return (ObjHandle)global::Module1.aeo(p, idx);
        }

        public static void aen(TMetaDraw* p, int idx, ObjHandle h)
        {
            global::Module1.aen(p, idx, (int)h);
        }

        public static new ObjHandle aek(TMetaDraw* p)
        {
            return (ObjHandle)global::Module1.aek(p);
        }

        public static void aej(TMetaDraw* p, ObjHandle h)
        {
            global::Module1.aej(p, (int)h);
        }
    }
}
