/*
 * Holds a build's display name and link as two plain strings.
 */
namespace CysaVex.Models
{
    public class Builds
    {
        public string Name { get; set; }
        public string Link { get; set; }
    }
}
