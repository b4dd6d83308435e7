/*
 * Saves and loads objects as files under a per-user local application data folder, each addressed
 * by a subfolder and a file name. The XML methods use XmlSerializer on the object's runtime type.
 * The binary methods pass a BinaryWriter or BinaryReader to the object's own IBinaryWritable code.
 * Loading is lenient: a missing file yields null or leaves the object untouched, and listed read
 * errors are swallowed. Saving creates folders as needed and lets errors propagate.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Base
{
    public class Serializer
    {
        /// <summary>
        /// SpecialFolderOption.Create creates the base folder if it is absent; every other path is
        /// built under RootPath.
        /// </summary>
        public static string RootPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TreasureHunt");

        public Serializer()
        {
        }

        private static string GetFolderPath(string a_folder)
        {
            return Path.Combine(RootPath, a_folder);
        }

        private static string GetFilePath(string a_folder, string a_file)
        {
            return Path.Combine(RootPath, a_folder, a_file);
        }

        public void XmlSerialize(object a_object, string a_folder, string a_file)
        {
            Directory.CreateDirectory(GetFolderPath(a_folder));
            // The runtime type is used here, so XmlDeserialize must be given that same type to
            // read the file back.
            XmlSerializer serializer = new XmlSerializer(a_object.GetType());
            // File.Create overwrites any existing file, so each save replaces the previous one.
            using (FileStream stream = File.Create(GetFilePath(a_folder, a_file)))
            {
                serializer.Serialize(stream, a_object);
            }
        }

        public object XmlDeserialize(Type a_type, string a_folder, string a_file)
        {
            string path = GetFilePath(a_folder, a_file);
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(a_type);
                using (FileStream stream = File.OpenRead(path))
                {
                    return serializer.Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                // XmlSerializer reports malformed XML as InvalidOperationException; like an I/O
                // failure, it is treated as having no data.
                return null;
            }
            catch (IOException)
            {
                return null;
            }
        }

        public void BinarySerialize(IBinaryWritable a_object, string a_folder, string a_file)
        {
            Directory.CreateDirectory(GetFolderPath(a_folder));
            using (BinaryWriter writer = new BinaryWriter(File.Create(GetFilePath(a_folder, a_file))))
            {
                a_object.BinaryWrite(writer);
            }
        }

        public void BinaryDeserialize(IBinaryWritable a_object, string a_folder, string a_file)
        {
            // A null or empty folder means there is nothing to load; a_object keeps its current
            // values.
            if (string.IsNullOrEmpty(a_folder))
            {
                return;
            }
            string path = GetFilePath(a_folder, a_file);
            if (!File.Exists(path))
            {
                return;
            }
            try
            {
                // If reading fails with an IOException, including running past the end of the
                // file, whatever BinaryRead set before the failure stays in a_object.
                using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                {
                    a_object.BinaryRead(reader);
                }
            }
            catch (IOException)
            {
            }
        }

        public bool FileExists(string a_folder, string a_file)
        {
            return File.Exists(GetFilePath(a_folder, a_file));
        }

        /// <summary>
        /// a_pattern takes Directory.GetDirectories wildcards; the method returns bare folder names
        /// rather than full paths, and an empty array when the root folder is missing.
        /// </summary>
        public string[] GetRootDirectoryNames(string a_pattern)
        {
            if (!Directory.Exists(RootPath))
            {
                return new string[0];
            }
            string[] directories = Directory.GetDirectories(RootPath, a_pattern);
            for (int i = 0; i < directories.Length; i++)
            {
                directories[i] = Path.GetFileName(directories[i]);
            }
            return directories;
        }

        /// <summary>
        /// Deletes the folder and all its contents; empty names are ignored, which keeps RootPath
        /// itself from being deleted.
        /// </summary>
        public void TestDeleteDir(string a_folder)
        {
            if (string.IsNullOrEmpty(a_folder))
            {
                return;
            }
            string path = GetFolderPath(a_folder);
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }
    }
}
