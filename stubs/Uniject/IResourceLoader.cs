// Stand-in for the Uniject library's resource-loader interface that UnityResourceLoader implements.
using System.IO;

namespace Uniject
{
    public interface IResourceLoader
    {
        TextReader openTextFile(string path);
    }
}
