/*
 * Reads, writes and deletes files in the application's per-user isolated store, and each call
 * opens the store afresh, so the methods share no state. SaveFile writes one length-prefixed
 * string with BinaryWriter, and LoadFile reads one back with ReadString, so LoadFile only decodes
 * files written in that format.
 */
using System.IO;
using System.IO.IsolatedStorage;

namespace SOLNEVEL.Helpers
{
    public class IsolatedStorageHelper
    {
        public static bool FileExists(string path)
        {
            IsolatedStorageFile myStore = IsolatedStorageFile.GetUserStoreForApplication();
            if (myStore.FileExists(path))
                return true;

            return false;
        }

        public static string LoadFile(string path)
        {
            IsolatedStorageFile myStore = IsolatedStorageFile.GetUserStoreForApplication();
            // FileMode.Open throws when the file is missing, so callers check FileExists first.
            IsolatedStorageFileStream isfs = new IsolatedStorageFileStream(path, FileMode.Open, myStore);
            // Disposing the reader also closes isfs.
            using (BinaryReader br = new BinaryReader(isfs))
            {
                string data = br.ReadString();

                return data;
            }
        }

        public static void SaveFile(string path, string data)
        {
            IsolatedStorageFile myStore = IsolatedStorageFile.GetUserStoreForApplication();
            // FileMode.Create replaces the contents of any existing file.
            FileStream filestr = myStore.OpenFile(path, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(filestr);
            bw.Write(data);
            bw.Close();
            filestr.Close();

        }

        public static void DeleteFile(string path)
        {
            IsolatedStorageFile myStore = IsolatedStorageFile.GetUserStoreForApplication();
            myStore.DeleteFile(path);
        }

        public static void DeleteDirectory(string path)
        {
            IsolatedStorageFile myStore = IsolatedStorageFile.GetUserStoreForApplication();
            myStore.DeleteDirectory(path);
        }
    }
}
