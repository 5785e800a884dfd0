namespace TubeProUI.EyeshotExtensions
{
    /// <summary>
    /// The serializer of the scenes the program writes; the scenes hold Eyeshot's own entities
    /// only, so it adds nothing to the base serializer but the tag that marks the files.
    /// </summary>
    public class MyFileSerializer : devDept.Serialization.FileSerializer
    {
        public static string CustomTag = "TubePro";
    }
}
