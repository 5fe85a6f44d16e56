/*
 * An area's id and the project path of its node layout file.
 */
namespace JellyPhysics
{
    public class AreaConfig
    {
        public int ID;
        public string NodeLayoutFilePath;
    }
}
