/*
 * Contract for a cache of Unity assets of one type keyed by file path: load, check, get and
 * release single paths or everything, and list what is loaded.
 */
using System.Collections.Generic;

namespace Panel
{
    /// <summary>
    /// リソースサービスインターフェース
    /// </summary>
    /// <typeparam name="T">リソースの型</typeparam>
    public interface IResourceService<T> where T : UnityEngine.Object
    {
        void Load(string filePath);
        void Release(string filePath);
        void ReleaseAll();
        bool IsLoaded(string filePath);
        T Get(string filePath);
        string ConvertToFilePath(string fileName);
        List<string> GetLoadedFileList();
    }
}
