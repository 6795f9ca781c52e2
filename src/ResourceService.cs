/*
 * Keeps assets loaded from Unity's Resources folder in a cache keyed by ConvertToFilePath
 * (Directory, "/", then the file name), so every method takes the bare file name. Get returns null
 * until Load has run for that name, and a second Load of the same name does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Panel {
/// <summary>
/// リソースサービスの基底クラス
/// Resources are keyed by file path, Directory joined with the file name.
/// </summary>
public abstract class ResourceService<T> : IResourceService<T> where T : UnityEngine.Object
{
	private Dictionary<string, T> resources = new Dictionary<string, T>();

	/// <summary>
	/// リソースのディレクトリ
	/// </summary>
	protected abstract string Directory { get; }

	public void Load(string fileName)
	{
		string filePath = ConvertToFilePath(fileName);
		if(IsLoaded(fileName))
		{
			return;
		}

		// The as-cast gives null for an asset of another type, which then throws just as a missing
		// file does.
		T resource = Resources.Load(filePath) as T;
		if(resource == null)
		{
			throw new ResourceException(filePath);
		}
		resources.Add(filePath, resource);
	}

	public void Release(string fileName)
	{
		resources.Remove(ConvertToFilePath(fileName));
	}

	public void ReleaseAll()
	{
		resources.Clear();
	}

	public bool IsLoaded(string fileName)
	{
		return resources.ContainsKey(ConvertToFilePath(fileName));
	}

	public T Get(string fileName)
	{
		T resource;
		resources.TryGetValue(ConvertToFilePath(fileName), out resource);
		return resource;
	}

	public string ConvertToFilePath(string fileName)
	{
		return Directory + "/" + fileName;
	}

	public List<string> GetLoadedFileList()
	{
		return new List<string>(resources.Keys);
	}
}
}
