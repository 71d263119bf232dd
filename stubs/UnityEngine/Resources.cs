// Stand-in for Unity's UnityEngine.Resources: loads placeholder assets from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (loaded.TryGetValue((path, systemTypeInstance), out Object asset))
            {
                return asset;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Path.GetFileName(path);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string candidate in Directory.GetFiles(folder))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(candidate), file, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(Path.GetFileName(candidate), file, StringComparison.OrdinalIgnoreCase))
                {
                    // Unlike Unity, which loads the asset's content, this only makes an empty
                    // instance of the asked type whenever a file of that name exists, cached by
                    // path and type.
                    asset = (Object)Activator.CreateInstance(systemTypeInstance);
                    asset.name = path;
                    loaded[(path, systemTypeInstance)] = asset;
                    return asset;
                }
            }
            return null;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject gameObject in Engine.objects)
            {
                gameObject.CollectOfType(type, found);
            }
            return found.ToArray();
        }
    }
}
