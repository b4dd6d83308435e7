/*
 * A content manager that adds two lookups in front of XNA loading. First, asset names are matched
 * case-insensitively against the .xnb files actually present under the content root. Second,
 * assets read from a pak file are served from memory before the disk is tried. Load resolves the
 * name, then the base loader calls OpenStream, which checks the pak entries first. ReadPakFile has
 * to run before the assets it holds are loaded, because the base manager caches what it has
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Content;

namespace Base
{
    public class ContentTracker : ContentManager
    {
        private Dictionary<string, string> m_assetNames;
        /// <summary>
        /// Pak entries are looked up ignoring case, keyed by names with forward slashes.
        /// </summary>
        private Dictionary<string, byte[]> m_pakEntries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        public ContentTracker(IServiceProvider serviceProvider, string rootDirectory)
            : base(serviceProvider, rootDirectory)
        {
        }

        public override T Load<T>(string assetName)
        {
            return base.Load<T>(ResolveAssetName(assetName));
        }

        public void ReadPakFile(string a_path)
        {
            string path = Path.Combine(AppContext.BaseDirectory, a_path);
            if (!File.Exists(path))
            {
                return;
            }
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // Pak layout: an Int32 entry count, then for each entry a length-prefixed string
                // name, an Int32 byte length and that many bytes. A later entry with the same name
                // replaces an earlier one.
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string name = NormalizeName(reader.ReadString());
                    int length = reader.ReadInt32();
                    m_pakEntries[name] = reader.ReadBytes(length);
                }
            }
        }

        protected override Stream OpenStream(string assetName)
        {
            byte[] data;
            if (m_pakEntries.TryGetValue(NormalizeName(assetName), out data))
            {
                // Returns a read-only stream over the stored bytes.
                return new MemoryStream(data, false);
            }
            return base.OpenStream(assetName);
        }

        private static string NormalizeName(string a_assetName)
        {
            return a_assetName.Replace('\\', '/');
        }

        private string ResolveAssetName(string a_assetName)
        {
            string name = NormalizeName(a_assetName);
            // The folder scan runs once, on the first load, and its result is reused afterwards,
            // so files added later are not seen.
            if (m_assetNames == null)
            {
                m_assetNames = ListAssetNames();
            }
            string actualName;
            // The lookup ignores case but returns the name as spelled on disk, for example
            // "textures/Hero" for "Textures/hero". Unknown names pass through with forward
            // slashes.
            if (m_assetNames.TryGetValue(name, out actualName))
            {
                return actualName;
            }
            return name;
        }

        private Dictionary<string, string> ListAssetNames()
        {
            Dictionary<string, string> names = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            string root = Path.Combine(AppContext.BaseDirectory, RootDirectory);
            if (Directory.Exists(root))
            {
                foreach (string file in Directory.GetFiles(root, "*.xnb", SearchOption.AllDirectories))
                {
                    string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
                    // Strips the extension, so "sprites/hero.xnb" becomes "sprites/hero".
                    relative = relative.Substring(0, relative.Length - ".xnb".Length);
                    names[relative] = relative;
                }
            }
            return names;
        }
    }
}
